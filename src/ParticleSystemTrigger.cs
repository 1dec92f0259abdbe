using UnityEngine;

/// <summary>
/// This script is to trigger the particles in robo-patata
/// </summary>
public class ParticleSystemTrigger: MonoBehaviour
{
	//its not touch event
	
	protected void onMarkerFound(){
		//play particles
		ParticleSystem ps = GetComponent<ParticleSystem>();
		// Restarts the particles on every detection; a missing ParticleSystem component throws
		// here.
		ps.Play();
		//every time marker is found particles are actived
	}
}
