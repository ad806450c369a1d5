// Stand-in for the ex2D sprite plug-in: sprites, atlases and sprite animations hold their state
// and draw nothing; Player.Screen shows them as text.
using UnityEngine;

public class exAtlas : Object {
	public class Element {
		public string name;
	}
	public Element[] elements;

	public int GetIndexByName (string name) {
		return System.Array.FindIndex(elements, e => e.name == name);
	}
}

public class exSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public exAtlas atlas;
	public int index;

	public exAtlas.Element GetCurrentElement () {
		return atlas.elements[index];
	}
	public void SetSprite (exAtlas atlas, int index, bool useTextureOffset) {
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteAnimation : MonoBehaviour {
	bool paused;

	public void Pause () {
		paused = true;
	}
	public void Resume () {
		paused = false;
	}
	public bool IsPaused (string name) {
		return paused;
	}
}
