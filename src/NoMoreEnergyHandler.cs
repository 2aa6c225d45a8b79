using UnityEngine;

public class NoMoreEnergyHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void RefillEnergy () {
	}
}
