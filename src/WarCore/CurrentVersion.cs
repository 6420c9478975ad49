/*
 * Holds the current program version as a System.Version.
 */
using System;

namespace WarCore {
	public static class CurrentVersion {
		public static Version version = new Version("0.7.14");
	}
}
