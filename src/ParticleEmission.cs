/*
 * Scales this object's particle emission rate once by the main camera GameManager's emission
 * factor.
 */
using UnityEngine;

public class ParticleEmission : MonoBehaviour 
{
	public float gameManagerParticleEmission = 1.0f;

	void Awake () 
	{
		gameManagerParticleEmission =  Camera.main.GetComponent<GameManager>().particleEmission;
	}

	void Start () 
	{
		GetComponent<ParticleSystem>().emissionRate *= gameManagerParticleEmission;
	}
}
