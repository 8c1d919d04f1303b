// Stand-in for the engine's script runtime (part of the host, which is not rebuilt): the one member
// that the game's scripts call.
using System.Collections;

namespace UnityScript.Lang {

	public static class UnityRuntimeServices {
		/// <summary>An enumerator that yields nothing.</summary>
		public static IEnumerator EmptyEnumerator => new object[0].GetEnumerator();
	}
}
