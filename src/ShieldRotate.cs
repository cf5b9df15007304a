using UnityEngine;

public enum TypeRotate {Shield,BulletPlayer}

/// <summary>
/// Spins the object about Z every frame at a speed fixed by typeRotate in Start.
/// </summary>
public class ShieldRotate : MonoBehaviour {

	public TypeRotate typeRotate;
	Transform trans_Cache;
	int speed;
	// Use this for initialization
	void Start () {
		trans_Cache = transform;
		if (typeRotate == TypeRotate.Shield) {
			// Speeds are degrees per second, scaled by deltaTime so the spin does not depend on
			// frame rate; negative values turn the other way.
			speed = -86;
		} else if (typeRotate == TypeRotate.BulletPlayer) {
			speed = -888;
		} else {
			speed = 8686;
		}
	}
	
	// Update is called once per frame
	void Update () {
		trans_Cache.Rotate (new Vector3 (0f, 0f, speed *Time.deltaTime));
	}
}
