/*
 * Scene transition contract: Run gets both scenes and a completion callback; Step gets a time
 * delta.
 */
using System;

public interface IFabSceneTransition {
	void Run(FabScene current_scene, FabScene next_scene, Action on_complete);
	void Step(float dt);
}
