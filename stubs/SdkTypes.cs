// Stand-ins for types of the Tapjoy and Google Play services SDKs that src/ names.
public class TapjoyEvent { }
public class TapjoyEventRequest { }

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
