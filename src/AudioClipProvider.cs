/*
 * Specializes ThingProvider for AudioClip and adds no members of its own.
 */
using UnityEngine;

public class AudioClipProvider : ThingProvider<AudioClip> {}
