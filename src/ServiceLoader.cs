using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Service loader.
/// Used to instantiate gameObjects based from a list
/// 
/// Necessary for any long-term management objects like the 
/// socialnetworks
/// </summary>
public class ServiceLoader : MonoBehaviour {
	public List<GameObject> StandaloneServices;
	
    // Lists for platform specific service (API) instantiations.
	public List<GameObject> PS4Services;
	public List<GameObject> PS3Services;
	public List<GameObject> WiiUServices;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// Only the standalone list is instantiated; each copy is parented here, so it lives as
		// long as this object.
		foreach (GameObject service in StandaloneServices) {
			InstantiateService(service);
		}
	}
	
	/// <summary>
	/// Instantiates the service.
	/// </summary>
	/// <param name='service'>
	/// Service.
	/// </param>
	void InstantiateService (GameObject service)
	{
		GameObject instantiatedService = Instantiate(service, Vector3.zero, Quaternion.identity) as GameObject;
		instantiatedService.transform.parent = transform;
	}
}
