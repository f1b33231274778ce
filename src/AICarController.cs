/*
 * Drives a computer-controlled car by following waypoints and reacting to raycast sensors. Awake
 * reads the difficulty and builds the waypoint array from pathGroup's children. Each GetInput call
 * then steers toward the current waypoint, advances it when close, sets throttle or brake from
 * inSector, and runs Sensors and then Reversing. Sensors reads baseSteerInput and sets flag, so it
 * must run after the waypoint steer is computed and before flag is checked.
 */
using System.Collections.Generic;
using UnityEngine;

public class AICarController : CarController {

	public Transform pathGroup;
	Transform[] path;
	/// <summary>
	/// Index into path of the waypoint being driven to; lap counts each wrap back to zero.
	/// </summary>
	public int currentPathObj;

	public int lap = 0;
	/// <summary>
	/// Set by BrakeSector triggers; while true, GetInput gives zero throttle and full brake.
	/// </summary>
	public bool inSector;

	float baseSteerInput = 0;

	public float distFromPath = 20.0f;
	public float sensorLength = 8.0f;
	public float sensorLengthSideway = 4.0f;
	public float frontSensorStart = 2.3f;
	public float frontSensorSide = 0.91f;
	/// <summary>
	/// Number of sensors that registered an obstacle in the last Sensors call; zero lets the
	/// waypoint steer through.
	/// </summary>
	int flag = 0;
	private bool reversing = false;
	public float waitToReverse = 2.0f;
	public float reverseFor = 1.5f;
	private float reverseTimer = 0.0f;

	float maxBotThrottle = 0.95f;
	/// <summary>
	/// maxBotThrottle and steerKoef are overwritten in Awake from the difficulty setting.
	/// </summary>
	float steerKoef = 1.0f;

	protected override void GetInput (out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
	{
		clutchInput = 0;
		startEngineInput = false;
		throttleInput = 0;
		brakeInput = 0;
		handbrakeInput = 0;
		steerInput = 0;
		targetGear = drivetrain.gear;
		
		// The waypoint is moved to the car's own world height, so climbs and drops add nothing to
		// the distance or the steer angle.
		Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(path[currentPathObj].position.x, transform.position.y, path[currentPathObj].position.z));
		// Sideways share of the direction: a waypoint at local (3, 0, 4) gives 3 / 5 = 0.6, or
		// 0.66 with steerKoef 1.1.
		baseSteerInput = (relativeVector.x / relativeVector.magnitude) * steerKoef;

		// Within distFromPath units the next waypoint is taken; past the last one the index wraps
		// to 0 and lap goes up.
		if(relativeVector.magnitude < distFromPath){
			currentPathObj++;
			if(currentPathObj >= path.Length){
				currentPathObj = 0;
				lap++;
			}
		}
		if(!inSector){
			throttleInput = maxBotThrottle;
			brakeInput = 0;
		} else {
			throttleInput = 0;
			brakeInput = 1;
		}
		Sensors ();
		// The waypoint steer is sent out here only when no sensor raised flag.
		if(flag == 0){
			steerInput = baseSteerInput;
		};
		
		Reversing();
		
	}

	void Awake(){
		GetPath();

		// Difficulty 0, which is also the default when the value is unset, gives throttle 0.93 and
		// plain steering; any other value gives full throttle and 10% more steer.
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("difficulty", 0) == 0)
		{
			maxBotThrottle = 0.93f;
			steerKoef = 1.0f;
		}
		else
		{
			maxBotThrottle = 1.00f;
			steerKoef = 1.10f;
		}
	}

	void GetPath(){
		// The result starts with pathGroup's own Transform, which RemoveAt(0) drops, and includes
		// grandchildren in depth-first order. pathGroup needs at least one child, because GetInput
		// indexes path directly.
		Transform[] temPath = pathGroup.GetComponentsInChildren<Transform>();
		List<Transform> tempPathList = new List<Transform> (temPath);
		tempPathList.RemoveAt (0);

		path = tempPathList.ToArray ();
	}
	
	void Sensors(){
		flag = 0;
		RaycastHit hit;
		Vector3 sensorStartPos = transform.position;
		Vector3 diagRight = transform.forward + transform.right;
		Vector3 diagLeft = transform.forward - transform.right;
		// All front rays start frontSensorStart units ahead of the car's origin.
		sensorStartPos += transform.forward * frontSensorStart;

		// The centre ray reaches twice as far and reacts only to other rigidbodies, and only when
		// this car moves faster than 5 units per second.
		if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength*2.0f)){
			Debug.DrawLine (sensorStartPos, hit.point, Color.white);
			if(hit.transform.GetComponent<Rigidbody>() && hit.transform != transform){
				Vector3 ownVelocity = GetComponent<Rigidbody>().velocity;
				if(ownVelocity.magnitude > 5.0f){
				Vector3 velDiff = ownVelocity - hit.rigidbody.velocity;
				
				float veloBrakeInput = 0;
				
				// Each axis adds a term only when own velocity and the velocity difference point
				// the same way. For example, own x 30 and other x 10 gives (30 + 10) / (10 + 10) -
				// 1 = 1, which is taken off throttle and added to brake; the +10 stops slow speeds
				// from giving huge ratios.
				if(velDiff.x > 0 && ownVelocity.x != 0 && ownVelocity.x > 0){ 
				  veloBrakeInput += ((Mathf.Abs(ownVelocity.x) + 10) / (Mathf.Abs(hit.rigidbody.velocity.x) + 10))-1;
				}
				if(velDiff.x < 0 && ownVelocity.x != 0 && ownVelocity.x < 0){
				  veloBrakeInput += ((Mathf.Abs(ownVelocity.x) + 10) / (Mathf.Abs(hit.rigidbody.velocity.x) + 10))-1;
				}
				if(velDiff.z > 0 && ownVelocity.z != 0 && ownVelocity.z > 0){ 
				  veloBrakeInput += ((Mathf.Abs(ownVelocity.z) + 10) / (Mathf.Abs(hit.rigidbody.velocity.z) + 10))-1;
				}
				if(velDiff.z < 0 && ownVelocity.z != 0 && ownVelocity.z < 0){
				  veloBrakeInput += ((Mathf.Abs(ownVelocity.z) + 10) / (Mathf.Abs(hit.rigidbody.velocity.z) + 10))-1;
				}
				
				brakeInput += veloBrakeInput;
				throttleInput -= veloBrakeInput;
				}
			}
		}
		
		// Front-right ray, offset frontSensorSide to the right.
		sensorStartPos += transform.right * frontSensorSide;
		if (Physics.Raycast (sensorStartPos, transform.forward, out hit, sensorLength)) {
			if(hit.transform.tag != "Terrain")
			{
				Vector3 incomingVec = sensorStartPos - hit.point;
				
				float hitAngle = Vector3.Angle(incomingVec, hit.normal);
				Vector3 cross = Vector3.Cross(incomingVec, hit.normal);
				
				float inSteer = 0;
				
				// Only a positive cross y counts. Below 55 degrees the steer is -0.8; above that
				// it shrinks linearly to 0 at 90, so 72.5 degrees gives -0.4.
				if(cross.y > 0){
					flag ++;
					if(hitAngle < 55){
						inSteer -= 0.8f;
					} else {
						inSteer -= 0.8f * (1-((hitAngle - 55) / 35));
					}
					// Closer hits weigh more: with sensorLength 8, a hit at distance 6 keeps 1 - 6
					// / 12 = 0.5 of the steer.
					inSteer *= 1 - (hit.distance / (sensorLength * 1.5f));
				}
				
				// Whichever of the waypoint steer and the avoidance steer is more negative gets
				// added.
				if (baseSteerInput < inSteer){
					steerInput += baseSteerInput;
				} else {
					steerInput += inSteer;
				}
				Debug.DrawLine (sensorStartPos, hit.point, Color.white);
			}
		}
		
		// forward + diagRight equals 2 * forward + right, so this ray slants about 27 degrees to
		// the right.
		if (Physics.Raycast (sensorStartPos, transform.forward + diagRight, out hit, sensorLength)) {
			if(hit.transform.tag != "Terrain")
			{
				Vector3 incomingVec = sensorStartPos - hit.point;
				
				float hitAngle = Vector3.Angle(incomingVec, hit.normal);
				Vector3 cross = Vector3.Cross(incomingVec, hit.normal);
				
				float inSteer2 = 0;
				
				// The diagonal rays ignore cross and use only the hit angle: -0.1 below 45
				// degrees, fading to 0 at 60.
				if(hitAngle < 60){
					flag ++;
					if(hitAngle < 45){
						inSteer2 -= 0.10f;
					} else {
						inSteer2 -= 0.10f * (1-((hitAngle - 45) / 15));
					}
					inSteer2 *= 1 - (hit.distance / (sensorLength * 1.5f));
				}
				
				if (baseSteerInput < inSteer2){
					steerInput += baseSteerInput;
				} else {
					steerInput += inSteer2;
				}
				Debug.DrawLine (sensorStartPos, hit.point, Color.red);
			}
		}
		
		// Moves the start to the mirrored front-left point; the next two rays mirror the right
		// ones, using positive steer and the larger of the two values.
		sensorStartPos -= transform.right * frontSensorSide * 2;
		if (Physics.Raycast (sensorStartPos, transform.forward, out hit, sensorLength)) {
			if (hit.transform.tag != "Terrain")
			{
				Vector3 incomingVec = sensorStartPos - hit.point;
				
				float hitAngle = Vector3.Angle(incomingVec, hit.normal);
				Vector3 cross = Vector3.Cross(incomingVec, hit.normal);
				
				float inSteer3 = 0;
				
				if(cross.y < 0){
					flag ++;
					if(hitAngle < 55){
						inSteer3 += 0.8f;
					} else {
						inSteer3 += 0.8f * (1-((hitAngle - 55) / 35));
					}
					inSteer3 *= 1 - (hit.distance / (sensorLength * 1.5f));
				}
				
				if (baseSteerInput > inSteer3){
					steerInput += baseSteerInput;
				} else {
					steerInput += inSteer3;
				}
				Debug.DrawLine (sensorStartPos, hit.point, Color.white);
			}
		}
		
		if (Physics.Raycast (sensorStartPos, transform.forward + diagLeft, out hit, sensorLength)) {
			if (hit.transform.tag != "Terrain")
			{
				Vector3 incomingVec = sensorStartPos - hit.point;
				
				float hitAngle = Vector3.Angle(incomingVec, hit.normal);
				Vector3 cross = Vector3.Cross(incomingVec, hit.normal);
				
				float inSteer4 = 0;
				
				if(hitAngle < 60){
					flag ++;
					if(hitAngle < 45){
						inSteer4 += 0.10f;
					} else {
						inSteer4 += 0.10f * (1-((hitAngle - 45) / 15));
					}
					inSteer4 *= 1 - (hit.distance / (sensorLength * 1.5f));
				}
				
				if (baseSteerInput > inSteer4){
					steerInput += baseSteerInput;
				} else {
					steerInput += inSteer4;
				}
				Debug.DrawLine (sensorStartPos, hit.point, Color.red);
			} 
		}

		sensorStartPos = transform.position + (transform.right * frontSensorSide);
		// Side rays always raise flag. A cross y below 0 gives -0.01 per degree of hit angle;
		// otherwise a small term is used, for example 45 / 45 * 0.001 = 0.001 at 44 degrees.
		if (Physics.Raycast (sensorStartPos, transform.right, out hit, sensorLengthSideway)) {
			if (hit.transform.tag != "Terrain")
			{
				Vector3 incomingVec = sensorStartPos - hit.point;
				
				float hitAngle = Vector3.Angle(incomingVec, hit.normal);
				Vector3 cross = Vector3.Cross(incomingVec, hit.normal);
				
				float inSteer5 = 0;
				flag ++;
				if(cross.y < 0){
						inSteer5 -= hitAngle * 0.01f;
				} else {
					inSteer5 -= 45 / (hitAngle + 1) * 0.001f;
				}
				
				if (baseSteerInput < inSteer5){
					steerInput += baseSteerInput;
				} else {
					steerInput += inSteer5;
				}
				Debug.DrawLine (sensorStartPos, hit.point, Color.red);
			}
		}
		
		sensorStartPos = transform.position - (transform.right * frontSensorSide);
		if (Physics.Raycast (sensorStartPos, -transform.right, out hit, sensorLengthSideway)) {
			if (hit.transform.tag != "Terrain")
			{
				Vector3 incomingVec = sensorStartPos - hit.point;
				
				float hitAngle = Vector3.Angle(incomingVec, hit.normal);
				Vector3 cross = Vector3.Cross(incomingVec, hit.normal);
				
				float inSteer6 = 0;
				flag ++;
				if(cross.y > 0){
						inSteer6 += hitAngle * 0.01f;
				} else {
					inSteer6 += 45 / (hitAngle + 1) * 0.001f;
				}
				
				if (baseSteerInput > inSteer6){
					steerInput += baseSteerInput;
				} else {
					steerInput += inSteer6;
				}
				Debug.DrawLine (sensorStartPos, hit.point, Color.red);
			}
		}
	}
	
	void Reversing(){
		// Speed must stay below 2 units per second for waitToReverse seconds before reversing
		// starts; any faster frame resets the timer.
		if(GetComponent<Rigidbody>().velocity.magnitude < 2.0f && reversing == false){
			reverseTimer += Time.deltaTime;
			if(reverseTimer >= waitToReverse){
				reverseTimer = 0.0f;
				reversing = true;
			}
		} else if(reversing == false){
			reverseTimer = 0.0f;
		}
		// Reversing lasts reverseFor seconds of zero throttle, full brake and mirrored steer,
		// after which normal driving resumes.
		if(reversing == true){
			throttleInput = 0.0f;
			brakeInput = 1.0f;
			steerInput = -steerInput;
			reverseTimer += Time.deltaTime;
			if(reverseTimer >= reverseFor){
				reverseTimer = 0.0f;
				reversing = false;
			}
		}
	}
}
