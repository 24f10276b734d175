/*
 * Maps customizable parts to textures and registers itself with Dependencies in Awake.
 */
using UnityEngine;

public class CustomizeTextureMap : devm.ObjectMap<Customizables, Texture> {

	void Awake() {
		Dependencies.Set<CustomizeTextureMap>(this);

		base.Awake();
	}
}
