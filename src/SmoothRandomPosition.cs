/*
 * Jitters an object around its start pose every frame, or, in needle mode, flicks its local yaw
 * randomly inside a 10-degree band.
 */
using UnityEngine;

		[AddComponentMenu("Utility/Smooth Random Position")]
		public class SmoothRandomPosition : MonoBehaviour
		{
			public float speed = 8f;
			public bool doRot = true;
			Vector3 oldPos;
			Vector3 oldRot;
			public bool needle;
			float minR;
			float maxR;
			void Start()
			{
				oldPos = transform.position;
				oldRot = transform.eulerAngles;
				// Integer bounds give 0 to 89, so the band is, for example, 37 to 47.
				minR = Random.Range(0, 90);
				maxR = minR + 10f;
			}
			void Update()
			{
				if (needle)
				{
					Vector3 toRot = new Vector3(0f, transform.localEulerAngles.y, 0f);
					toRot.y = Random.Range(minR, maxR);
					transform.localEulerAngles = toRot;
				
				}
				else
				{
					// A new point within 20 units is chosen every frame, and 8 * 0.016 moves about
					// 0.13 of the way toward it, which gives a shake.
					transform.position = Vector3.Lerp(transform.position, oldPos + Random.insideUnitSphere * 20f, speed * Time.deltaTime);
					if (doRot)
					{
						transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(oldRot + Random.insideUnitSphere * 2f), speed * Time.deltaTime);
					}
				}
			}
		}
