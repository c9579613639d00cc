/*
 * Lets global physics settings and this object's Rigidbody and collider material be tuned live
 * through public fields. Start reads the current values into those fields. Each Update compares
 * every field with a private Back shadow of the value seen on the last frame, and writes to
 * Physics, the Rigidbody or the material only where the two differ; it then copies the fields into
 * the shadows. The fields are never re-read after Start, so they show the startup or edited
 * values, not the live state such as the current velocity. Physics values are global, so an edit
 * here affects the whole scene.
 */
using UnityEngine;

public class PhysicCheckScript : MonoBehaviour {
	public Vector3 Gravity;
	public float minPenetrationForPenalty;
	public float maxAngularVelocity;
	public float bounceThreshold;
	public float sleepVelocity;
	public float sleepAngularVelocity;
	public int solverIterationCount;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public Quaternion inertiaTensorRotation;
	public Vector3 inertiaTensor;
  	public bool detectCollisions;
  	public bool useConeFriction;
	/// <summary>
	/// Private and without SerializeField, so Unity does not show it in the Inspector; it keeps the
	/// value read in Start.
	/// </summary>
	RigidbodyInterpolation interpolation;
	public float RididsleepVelocity;
	public float RididsleepAngularVelocity;
	public float RididmaxAngularVelocity;
	/// <summary>
	/// Write-only: Start sets it and its shadow DensityBack to 0, and Update calls SetDensity when
	/// the two differ. Setting it to 2.5 gives one SetDensity(2.5) on the next frame, after which
	/// DensityBack is also 2.5.
	/// </summary>
	public float Density;
	float DensityBack;

	public float dynamicFriction;
	public float staticFriction;
	public float bounciness;
	public PhysicMaterialCombine frictionCombine;
	public PhysicMaterialCombine bounceCombine;
	public Vector3 frictionDirection2;
	public float dynamicFriction2;
	public float staticFriction2;

	/// <summary>
	/// Shadows of the values applied on the last frame. They start at zero, false or default, so
	/// the first Update writes back, unchanged, any field that Start read as non-default.
	/// </summary>
	Vector3 BackGravity;
	float BackminPenetrationForPenalty;
	float BackmaxAngularVelocity;
	float BackbounceThreshold;
	float BacksleepVelocity;
	float BacksleepAngularVelocity;
	int BacksolverIterationCount;
	Vector3 Backvelocity;
	Vector3 BackangularVelocity;
	Quaternion BackinertiaTensorRotation;
	Vector3 BackinertiaTensor;
  	bool BackdetectCollisions;
  	bool BackuseConeFriction;
	RigidbodyInterpolation Backinterpolation;
	float BackRididsleepVelocity;
	float BackRididsleepAngularVelocity;
	float BackRididmaxAngularVelocity;
	float BackDensity;
	float BackDensityBack;

	float BackdynamicFriction;
	float BackstaticFriction;
	float Backbounciness;
	PhysicMaterialCombine BackfrictionCombine;
	PhysicMaterialCombine BackbounceCombine;
	Vector3 BackfrictionDirection2;
	float BackdynamicFriction2;
	float BackstaticFriction2;
	
	// Use this for initialization
	void Start () {
		Gravity = Physics.gravity;
		minPenetrationForPenalty = Physics.minPenetrationForPenalty;
		maxAngularVelocity = Physics.maxAngularVelocity;
		bounceThreshold = Physics.bounceThreshold;
		sleepVelocity = Physics.sleepVelocity;
		sleepAngularVelocity = Physics.sleepAngularVelocity;
		solverIterationCount = Physics.solverIterationCount;
		// Without a Rigidbody, or without a collider material, at Start these fields keep their
		// defaults. Those defaults equal the shadows, so nothing is written until a field is
		// edited.
		if(gameObject.rigidbody != null){
			velocity = gameObject.rigidbody.velocity;
			angularVelocity = gameObject.rigidbody.angularVelocity;
			inertiaTensorRotation = gameObject.rigidbody.inertiaTensorRotation;
			inertiaTensor = gameObject.rigidbody.inertiaTensor;
		  	detectCollisions = gameObject.rigidbody.detectCollisions;
		  	useConeFriction = gameObject.rigidbody.useConeFriction;
			interpolation = gameObject.rigidbody.interpolation;
			RididsleepVelocity = gameObject.rigidbody.sleepVelocity;
			RididsleepAngularVelocity = gameObject.rigidbody.sleepAngularVelocity;
			RididmaxAngularVelocity = gameObject.rigidbody.maxAngularVelocity;
			Density = DensityBack = 0;
		}
		// Reading collider.material gives this collider its own instance of the material, so the
		// edits below leave the shared asset and other colliders alone.
		if(gameObject.collider != null && gameObject.collider.material != null){
			dynamicFriction = gameObject.collider.material.dynamicFriction;
			staticFriction = gameObject.collider.material.staticFriction;
			bounciness = gameObject.collider.material.bounciness;
			frictionCombine = gameObject.collider.material.frictionCombine;
			bounceCombine = gameObject.collider.material.bounceCombine;
			frictionDirection2 = gameObject.collider.material.frictionDirection2;
			dynamicFriction2 = gameObject.collider.material.dynamicFriction2;
			staticFriction2 = gameObject.collider.material.staticFriction2;
		}
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update () {
		// If Start read a gravity of (0, -9.81, 0), it differs from the zeroed BackGravity, so the
		// first frame reassigns that same gravity; later frames skip it until Gravity is edited.
		if(BackGravity != Gravity){
			Physics.gravity = Gravity;
		}
		if(BackminPenetrationForPenalty != minPenetrationForPenalty){
			Physics.minPenetrationForPenalty = minPenetrationForPenalty;
		}
		if(BackmaxAngularVelocity != maxAngularVelocity){
			Physics.maxAngularVelocity = maxAngularVelocity;
		}
		if(BackbounceThreshold != bounceThreshold){
			Physics.bounceThreshold = bounceThreshold;
		}
		if(BacksleepVelocity != sleepVelocity){
			Physics.sleepVelocity = sleepVelocity;
		}
		if(BacksleepAngularVelocity != sleepAngularVelocity){
			Physics.sleepAngularVelocity = sleepAngularVelocity;
		}
		if(BacksolverIterationCount != solverIterationCount){
			Physics.solverIterationCount = solverIterationCount;
		}
		// The shadows are updated every frame, even when nothing changed, so each edit is applied
		// exactly once.
		BackGravity = Gravity;
		BackminPenetrationForPenalty = minPenetrationForPenalty;
		BackmaxAngularVelocity = maxAngularVelocity;
		BackbounceThreshold = bounceThreshold;
		BacksleepVelocity = sleepVelocity;
		BacksleepAngularVelocity = sleepAngularVelocity;
		BacksolverIterationCount = solverIterationCount;
		// The Rigidbody shadows advance only while a Rigidbody is present. Edits made while the
		// object has none stay pending and are written once a Rigidbody exists again.
		if(gameObject.rigidbody != null){
			if(Backvelocity != velocity){
				gameObject.rigidbody.velocity = velocity;
			}
			if(BackangularVelocity != angularVelocity){
				gameObject.rigidbody.angularVelocity = angularVelocity;
			}
			if(BackinertiaTensorRotation != inertiaTensorRotation){
				gameObject.rigidbody.inertiaTensorRotation = inertiaTensorRotation;
			}
			if(BackinertiaTensor != inertiaTensor){
				gameObject.rigidbody.inertiaTensor = inertiaTensor;
			}
			if(BackdetectCollisions != detectCollisions){
				gameObject.rigidbody.detectCollisions = detectCollisions;
			}
			if(BackuseConeFriction != useConeFriction){
				gameObject.rigidbody.useConeFriction = useConeFriction;
			}
			if(Backinterpolation != interpolation){
				gameObject.rigidbody.interpolation = interpolation;
			}
			if(BackRididsleepVelocity != RididsleepVelocity){
				gameObject.rigidbody.sleepVelocity = RididsleepVelocity;
			}
			if(BackRididsleepAngularVelocity != RididsleepAngularVelocity){
				gameObject.rigidbody.sleepAngularVelocity = RididsleepAngularVelocity;
			}
			if(BackRididmaxAngularVelocity != RididmaxAngularVelocity){
				gameObject.rigidbody.maxAngularVelocity = RididmaxAngularVelocity;
			}
			if(DensityBack != Density){
				gameObject.rigidbody.SetDensity(Density);
			}
			DensityBack = Density;
			Backvelocity = velocity;
			BackangularVelocity = angularVelocity;
			BackinertiaTensorRotation = inertiaTensorRotation;
			BackinertiaTensor = inertiaTensor;
		  	BackdetectCollisions = detectCollisions;
		  	BackuseConeFriction = useConeFriction;
			Backinterpolation = interpolation;
			BackRididsleepVelocity = RididsleepVelocity;
			BackRididsleepAngularVelocity = RididsleepAngularVelocity;
			BackRididmaxAngularVelocity = RididmaxAngularVelocity;
		}
		// The same rule as the Rigidbody block: material edits made while the object has no
		// collider or material are applied once one appears.
		if(gameObject.collider != null && gameObject.collider.material != null){
			if(BackdynamicFriction != dynamicFriction){
				gameObject.collider.material.dynamicFriction = dynamicFriction;
			}
			if(BackstaticFriction != staticFriction){
				gameObject.collider.material.staticFriction = staticFriction;
			}
			if(Backbounciness != bounciness){
				gameObject.collider.material.bounciness = bounciness;
			}
			if(BackfrictionCombine != frictionCombine){
				gameObject.collider.material.frictionCombine = frictionCombine;
			}
			if(BackbounceCombine != bounceCombine){
				gameObject.collider.material.bounceCombine = bounceCombine;
			}
			if(BackfrictionDirection2 != frictionDirection2){
				gameObject.collider.material.frictionDirection2 = frictionDirection2;
			}
			if(BackdynamicFriction2 != dynamicFriction2){
				gameObject.collider.material.dynamicFriction2 = dynamicFriction2;
			}
			if(BackstaticFriction2 != staticFriction2){
				gameObject.collider.material.staticFriction2 = staticFriction2;
			}
			BackdynamicFriction = dynamicFriction;
			BackstaticFriction = staticFriction;
			Backbounciness = bounciness;
			BackfrictionCombine = frictionCombine;
			BackbounceCombine = bounceCombine;
			BackfrictionDirection2 = frictionDirection2;
			BackdynamicFriction2 = dynamicFriction2;
			BackstaticFriction2 = staticFriction2;
		}
	}

}
