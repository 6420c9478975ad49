/*
 * Mixer group names that AudioPlayer looks up when routing clips.
 */
using UnityEngine;

public class ChannelNames {
  public static string gui = "gui";
  public static string sfx = "sfx";
}
