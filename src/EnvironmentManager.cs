/*
 * Keeps the environment root alive across scene loads and moves it to each new scene's locator,
 * taking the light color from that locator when one is set.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour {

	public Transform _ENV;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	void OnLevelWasLoaded(int level){
		GameObject locator = GameObject.FindGameObjectWithTag("EnvironmentPositionLocator");
		if(locator == null){
			// Without a locator, the environment is parked far below the scene.
			transform.position = new Vector3(0,-1000,0);
			return;
		}

		transform.position = locator.transform.position;

		//change color of the skylight whenever level gets loaded
		Sniper3DDayNightCycle sniperDayNightCycle = locator.GetComponent<Sniper3DDayNightCycle>();

		if(sniperDayNightCycle != null){
			transform.FindChild ("DirectionalLightForIllumination").light.color = sniperDayNightCycle.lightColor;
		}
	}

	public void ShowEnvironment(bool flag){
		_ENV.gameObject.SetActive(flag);
	}
}
