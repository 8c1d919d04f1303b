// Stand-in for the 2D Toolkit text renderer (third-party; nothing is drawn): the text it would show.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}
