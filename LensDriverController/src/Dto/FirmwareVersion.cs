/*
 * Holds a four-part version number and compares it with another instance or with loose integers.
 * Each comparison walks major, then minor, then build, then revision, and returns at the first
 * field that decides. The ignore flags drop build or revision from that walk, and when build is
 * ignored the revision test no longer needs the builds to match. The OrEqual variants add a final
 * equality branch that works the same way IsEqual does. CompareTo connects all this to sorting by
 * calling IsEqual and IsNewer with no flags.
 */
using System;

namespace LensDriverController.Dto
{
	/// <summary>
	/// Four-part version number; comparisons go major, minor, build, revision, and the flags can
	/// skip build or revision.
	/// </summary>
	public class FirmwareVersion : IComparable
	{
		/// <summary>
		/// These are plain settable ints with no range check, so negative parts are accepted and
		/// compared numerically.
		/// </summary>
		public int major { get; set; }
		public int minor { get; set; }
		public int build { get; set; }
		public int revision { get; set; }

		public FirmwareVersion( int mMajor = 1, int mMinor = 0, int mBuild = 0, int mRevision = 0 )
		{
			this.major = mMajor;
			this.minor = mMinor;
			this.build = mBuild;
			this.revision = mRevision;
		}

		public string GetFullString()
		{
			return this.major.ToString() + "." + this.minor.ToString() + "." + this.build.ToString() + "." + this.revision.ToString();
		}

		public string GetPartialString()
		{
			return this.major.ToString() + "." + this.minor.ToString() + "." + this.build.ToString();
		}

		public bool IsNewer( FirmwareVersion comparator, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (comparator == null)
				return false;

			if (major > comparator.major)
				return true;
			else if (major == comparator.major && minor > comparator.minor)
				return true;
			else if (!ignoreBuild && major == comparator.major && minor == comparator.minor && build > comparator.build)
				return true;
			else if (!ignoreRevision && major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && revision > comparator.revision)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Same rules as the object overload; defaults of zero make a bare call true for any
		/// version above 0.0.0.0.
		/// </summary>
		public bool IsNewer( int mMajor = 0, int mMinor = 0, int mBuild = 0, int mRevision = 0, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			// No null check is needed here, because the arguments stand in for the comparator's
			// fields one for one.
			if (major > mMajor)
				return true;
			else if (major == mMajor && minor > mMinor)
				return true;
			else if (!ignoreBuild && major == mMajor && minor == mMinor && build > mBuild)
				return true;
			else if (!ignoreRevision && major == mMajor && minor == mMinor && (ignoreBuild || build == mBuild) && revision > mRevision)
				return true;
			else
				return false;
		}

		public bool IsNewerOrEqual( FirmwareVersion comparator, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (comparator == null)
				return false;

			if (major > comparator.major)
				return true;
			else if (major == comparator.major && minor > comparator.minor)
				return true;
			else if (!ignoreBuild && major == comparator.major && minor == comparator.minor && build > comparator.build)
				return true;
			else if (!ignoreRevision && major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && revision > comparator.revision)
				return true;
			else if (major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && (ignoreRevision || revision == comparator.revision))
				return true;
			else
				return false;
		}

		public bool IsNewerOrEqual( int mMajor = 0, int mMinor = 0, int mBuild = 0, int mRevision = 0, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (major > mMajor)
				return true;
			else if (major == mMajor && minor > mMinor)
				return true;
			else if (!ignoreBuild && major == mMajor && minor == mMinor && build > mBuild)
				return true;
			else if (!ignoreRevision && major == mMajor && minor == mMinor && (ignoreBuild || build == mBuild) && revision > mRevision)
				return true;
			else if (major == mMajor && minor == mMinor && (ignoreBuild || build == mBuild) && (ignoreRevision || revision == mRevision))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Mirror of IsNewer with the comparisons reversed; null gives false rather than an
		/// exception.
		/// </summary>
		public bool IsOlder( FirmwareVersion comparator, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			// A null argument gives false here, so IsOlder and IsNewer are both false for null.
			if (comparator == null)
				return false;

			if (major < comparator.major)
				return true;
			else if (major == comparator.major && minor < comparator.minor)
				return true;
			else if (!ignoreBuild && major == comparator.major && minor == comparator.minor && build < comparator.build)
				return true;
			else if (!ignoreRevision && major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && revision < comparator.revision)
				return true;
			else
				return false;
		}

		public bool IsOlder( int mMajor = 0, int mMinor = 0, int mBuild = 0, int mRevision = 0, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (major < mMajor)
				return true;
			else if (major == mMajor && minor < mMinor)
				return true;
			else if (!ignoreBuild && major == mMajor && minor == mMinor && build < mBuild)
				return true;
			else if (!ignoreRevision && major == mMajor && minor == mMinor && (ignoreBuild || build == mBuild) && revision < mRevision)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Null gives false, so IsOlderOrEqual and IsNewerOrEqual are both false for a null
		/// argument.
		/// </summary>
		public bool IsOlderOrEqual( FirmwareVersion comparator, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (comparator == null)
				return false;

			if (major < comparator.major)
				return true;
			else if (major == comparator.major && minor < comparator.minor)
				return true;
			else if (!ignoreBuild && major == comparator.major && minor == comparator.minor && build < comparator.build)
				return true;
			else if (!ignoreRevision && major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && revision < comparator.revision)
				return true;
			else if (major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && (ignoreRevision || revision == comparator.revision))
				return true;
			else
				return false;
		}

		public bool IsOlderOrEqual( int mMajor = 0, int mMinor = 0, int mBuild = 0, int mRevision = 0, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (major < mMajor)
				return true;
			else if (major == mMajor && minor < mMinor)
				return true;
			else if (!ignoreBuild && major == mMajor && minor == mMinor && build < mBuild)
				return true;
			else if (!ignoreRevision && major == mMajor && minor == mMinor && (ignoreBuild || build == mBuild) && revision < mRevision)
				return true;
			else if (major == mMajor && minor == mMinor && (ignoreBuild || build == mBuild) && (ignoreRevision || revision == mRevision))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Ignored fields may differ freely; major and minor always have to match.
		/// </summary>
		public bool IsEqual( FirmwareVersion comparator, bool ignoreBuild = false, bool ignoreRevision = false)
		{
			if (comparator == null)
				return false;

			if (major == comparator.major && minor == comparator.minor && (ignoreBuild || build == comparator.build) && (ignoreRevision || revision == comparator.revision))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Uses the full four-part comparison with no ignore flags, so sorting never treats
		/// different builds or revisions as equal.
		/// </summary>
		public int CompareTo( object obj )
		{
			// Null and objects of any other type both sort before this version.
			if (obj == null)
				return 1;

			// The as-cast gives null for any other type, which falls through to the final else and
			// returns 1.
			FirmwareVersion comparator = obj as FirmwareVersion;
			if (comparator != null)
			{
				if (IsEqual( comparator ))
					return 0;
				else if (IsNewer( comparator ))
					return 1;
				else
					return -1;
			}
			else
				return 1;
		}
	}
}
