/*
 * Writes strings into indexed debug text meshes, skipped while this object is inactive.
 */
using UnityEngine;

public class DebugTextManager : SingletonBehaviour<DebugTextManager> {

	public TextMesh[] debugTexts;

	public void SetText(string text, int i) {
		if(!gameObject.activeSelf) return;
		debugTexts[i].text = text;
	}
}
