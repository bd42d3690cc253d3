// Replacement for HOTween (Holoville.HOTween): moves a Vector3 property of a target along the bounce-out curve over scaled time.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { EaseOutBounce }

	public class TweenParms {
		internal string property;
		internal Vector3 value;

		public TweenParms Prop(string p_propName, Vector3 p_endVal) {
			property = p_propName;
			value = p_endVal;
			return this;
		}

		/// <summary>
		/// Ignores the ease type; every tween here follows Bounce, while HOTween applies whichever
		/// ease is given.
		/// </summary>
		public TweenParms Ease(EaseType p_easeType) {
			return this;
		}
	}

	public static class HOTween {
		static TweenRunner runner;

		public static void To(object p_target, float p_duration, TweenParms p_parms) {
			if (!runner) {
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			// Only a property holding a Vector3 can be tweened here; HOTween also tweens fields
			// and other value types.
			PropertyInfo property = p_target.GetType().GetProperty(p_parms.property);
			runner.tweens.Add(new Tween { target = p_target, property = property, from = (Vector3)property.GetValue(p_target), to = p_parms.value, duration = p_duration });
		}
	}

	class Tween {
		public object target;
		public PropertyInfo property;
		public Vector3 from, to;
		public float duration, elapsed;
	}

	class TweenRunner : MonoBehaviour {
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update() {
			foreach (Tween t in tweens.ToArray()) {
				t.elapsed += Time.deltaTime;
				bool done = t.elapsed > t.duration - 0.0001f;
				t.property.SetValue(t.target, done ? t.to : t.from + (t.to - t.from) * Bounce(t.elapsed / t.duration));
				if (done) {
					tweens.Remove(t);
				}
			}
		}

		static float Bounce(float t) {
			if (t < 1 / 2.75f) {
				return 7.5625f * t * t;
			}
			if (t < 2 / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
