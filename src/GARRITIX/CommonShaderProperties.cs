/*
 * Serializable enum of common Unity shader property names, with Other as a catch-all.
 */
using System;
using UnityEngine;

namespace GARRITIX
{
    [Serializable]
    public enum CommonShaderProperties
    {
        _MainTex,
        _BumpMap,
        _Cube,
        _DecalTex,
        _Detail,
        _ParallaxMap,
        Other
    };
}
