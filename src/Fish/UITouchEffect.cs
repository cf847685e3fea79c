/*
 * Plays a particle effect at the pointer on each primary button press. Update moves the first
 * child to the press point, converted through the camera on the UIManager object, and sets
 * mouseButtonDown. LateUpdate plays the effect unless colliderTouched was set that frame, raises
 * EVT_TOUCH_UP on release, and then resets both static flags.
 */
using UnityEngine;

namespace Fish
{
	public class UITouchEffect : MonoBehaviour
	{
		public static UITouchEffect inst = null;
		public static bool mouseButtonDown = false;
		public static bool colliderTouched = false;

		private ParticleSystem _particleSystem = null;
		private RectTransform _particleRectTrans = null;
		private Camera _uiCamera = null;

		private void Awake() {
			inst = this;
		}

		void Start()
		{
			Transform child = transform.GetChild(0);
			_particleSystem = child.GetComponent<ParticleSystem>();
			_particleRectTrans = child.GetComponent<RectTransform>();
		}

		private void OnDestroy()
		{
			inst = null;
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (_uiCamera == null)
				{
					// The camera is looked up only until it is found. Presses made before then are
					// ignored.
					var obj = GameObject.Find("UIManager");
					if (obj != null) _uiCamera = obj.GetComponent<Camera>();
				}

				if (_uiCamera != null)
				{
					Vector3 mousePoint = _uiCamera.ScreenToWorldPoint(Input.mousePosition);
					_particleRectTrans.position = new Vector3(mousePoint.x, mousePoint.y, _particleRectTrans.position.z);
					mouseButtonDown = true;
				}
			}
		}

		/// <summary>
		/// Running after every Update lets other scripts set colliderTouched in the same frame,
		/// before the effect is played.
		/// </summary>
		private void LateUpdate()
		{
			if (mouseButtonDown && !colliderTouched)
			{
				_particleSystem.Play();
			}

			if (Input.GetMouseButtonUp(0))
			{
				EventCenter.Trigger("EVT_TOUCH_UP");
			}

			mouseButtonDown = false;
			colliderTouched = false;
		}
	}
}
