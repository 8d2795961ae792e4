/*
 * Spins a helicopter's rotor parts each frame. Start looks up the rotors under
 * model/bodyObject/body. An absent part becomes an empty array, except vint_01, which is always
 * taken. Update turns main parts about their forward axis and back parts about their up axis, at
 * 1000 degrees per second.
 */
using UnityEngine;

public class HelicopterAnimation : MonoBehaviour {
	Transform[] rotors;
	Transform[] rotorsBack;
	Transform[] vints;
	Transform[] vintsBack;

	void Start () {
		// A second main rotor is looked for only when present. Without it, just vint_01 is stored,
		// even if that lookup returned null.
		if (transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_02") == null) {
			vints = new Transform[1];
			vints[0] = transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_01");
		
		} else {
		vints =  new Transform[2];
		vints[0] = transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_01");
		vints[1] = transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_02");	
		}
		if (transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_back") == null) {
			vintsBack =  new Transform[0];
		} else {
		vintsBack = new Transform[1];
		vintsBack[0] = transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_back");	
		}
		if (transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor") == null) {
			rotors = new Transform[0];
		} else {
		rotors = new Transform[1];
		rotors[0] = transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor");	
		}
		if (transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor_back") == null) {
			rotorsBack =  new Transform[0];
		} else {
		rotorsBack = new Transform[1];
		rotorsBack[0] = transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor_back");	
		}



	}
	
	void Update () {
	// Even-indexed main rotors turn one way and odd-indexed ones the other, so a twin pair
	// counter-rotates.
	for(var i = 0; i < vints.Length; i++)
		if(i % 2 == 0)
			vints[i].Rotate(Vector3.forward, 1000.0f * Time.deltaTime);
		else vints[i].Rotate(Vector3.forward, -1000.0f * Time.deltaTime);

	// Back parts spin about the up axis, since they are mounted at a different angle from the main
	// rotors.
	foreach(Transform vintBack in vintsBack)
		vintBack.Rotate(Vector3.up, 1000.0f * Time.deltaTime);
	
	foreach(Transform rotor in rotors)
		rotor.Rotate(Vector3.forward, 1000.0f * Time.deltaTime);
	
	foreach(Transform rotorBack in rotorsBack)
		rotorBack.Rotate(Vector3.up, 1000.0f * Time.deltaTime);
	
	}

}
