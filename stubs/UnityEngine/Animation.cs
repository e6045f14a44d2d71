// Stand-in for UnityEngine.Animator and its state/clip/parameter types; values are only stored (engine not available here).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
		public float normalizedTime;
		public float length;
		public float speed;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip;
	}

	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		/// What GetCurrentAnimatorStateInfo/ClipInfo answer; a host or test may set them.
		public AnimatorStateInfo currentStateInfo = new AnimatorStateInfo { length = 1f, speed = 1f };
		public AnimatorClipInfo[] currentClipInfo = new AnimatorClipInfo[] { new AnimatorClipInfo { clip = new AnimationClip() } };

		Dictionary<string, AnimatorControllerParameterType> types = new Dictionary<string, AnimatorControllerParameterType>();

		public AnimatorControllerParameter[] parameters {
			get {
				List<AnimatorControllerParameter> list = new List<AnimatorControllerParameter>();
				foreach (KeyValuePair<string, AnimatorControllerParameterType> p in types) list.Add(new AnimatorControllerParameter { name = p.Key, type = p.Value });
				return list.ToArray();
			}
		}

		/// <summary>
		/// SetFloat ignores the value and only records the name as a Float parameter, so any name
		/// passed here shows up in parameters. In Unity the value is stored for GetFloat, and a
		/// name the controller does not define is not added.
		/// </summary>
		public void SetFloat(string name, float value) { types[name] = AnimatorControllerParameterType.Float; }
		public void SetTrigger(string name) { types[name] = AnimatorControllerParameterType.Trigger; }
		public void ResetTrigger(string name) { types[name] = AnimatorControllerParameterType.Trigger; }

		/// <summary>
		/// layerIndex is ignored, and the same stored currentStateInfo is returned for every layer,
		/// where Unity reports the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return currentStateInfo; }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return currentClipInfo; }
		public void Rebind() { }

		/// A stable hash: the CRC-32 of the UTF-8 name.
		public static int StringToHash(string name)
		{
			return (int)ImageBytes.Crc32(Encoding.UTF8.GetBytes(name ?? ""));
		}
	}
}
