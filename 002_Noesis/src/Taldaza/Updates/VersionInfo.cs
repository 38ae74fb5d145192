/*
 * Represents a version of two to four non-negative parts, where a revision or build that was never
 * given is held as -1. Instances are built through the checking constructors, through Parse and
 * TryParse from dotted text, or through Clone, and cannot be changed afterwards because every
 * setter is private. Equality, hashing, CompareTo and the operators all compare the same four
 * values, -1 markers included, so a shorter version sorts below a longer one with the same leading
 * parts. ToString writes back only the parts that are present.
 */
using System;

namespace Taldaza.Updates
{
	/// <summary>
	/// Version information. Version number parts are non-negative 32-bit numbers (compatible with System.Version).
	/// </summary>
	public sealed class VersionInfo : ICloneable, IComparable, IComparable<VersionInfo>, IEquatable<VersionInfo>
	{
		//version major part
		public int Major { get; private set; }
				
		//version minor part
		public int Minor { get; private set; }
		
		//version revision part
		public int Revision { get; private set; }
		
		//version build part
		public int Build { get; private set; }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VersionInfo"/> class. Only a part of the verison information is provided.
		/// </summary>
		public VersionInfo()
		{
			// Major and Minor stay 0 here, and -1 marks revision and build as absent; Parse and
			// Clone start from this state and overwrite only the parts they have.
			Revision = -1;
			Build = -1;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VersionInfo"/> class with version major and minor parts.
		/// </summary>
		/// <param name="major">Major version number.</param>
		/// <param name="minor">Minor version number.</param>
		public VersionInfo(int major, int minor) : this()
		{
			// The constructors chain, so the four-part one runs the major and minor checks first,
			// then revision, then build, and each check runs before its part is stored.
			if (major < 0) {
				throw new ArgumentOutOfRangeException("major");
			}
			if (minor < 0) {
				throw new ArgumentOutOfRangeException("minor");
			}
			
			Major = major;
			Minor = minor;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VersionInfo"/> class with major, minor and revision version number parts.
		/// </summary>
		/// <param name="major">Major version number.</param>
		/// <param name="minor">Minor version number.</param>
		/// <param name="revision">Revision.</param>
		public VersionInfo(int major, int minor, int revision) : this(major, minor)
		{
			if (revision < 0) {
				throw new ArgumentOutOfRangeException("revision");
			}
			
			Revision = revision;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VersionInfo"/> class with major, minor, revision and build version number parts.
		/// </summary>
		/// <param name="major">Major version number.</param>
		/// <param name="minor">Minor version number.</param>
		/// <param name="revision">Revision.</param>
		/// <param name="build">Build.</param>
		public VersionInfo(int major, int minor, int revision, int build) : this(major, minor, revision)
		{
			if (build < 0) {
				throw new ArgumentOutOfRangeException("build");
			}
			
			Build = build;
		}
		
		/// <summary>
		/// Parses the specified input string for version number.
		/// </summary>
		/// <param name="input">Version number string to parse.</param>
		/// <exception cref="System.ArgumentException">
		/// <param name="input"/> is <c>null</c> or an empty sring
		/// or
		/// <param name="input"/> does not contain at least major and minor version numbers
		/// or
		/// <param name="input"/> contains more than four version number parts.
		/// </exception>
		/// <exception cref="System.FormatException">Format of one of the version number parts is incorrect.</exception>
		public static VersionInfo Parse(string input)
		{
			if (string.IsNullOrEmpty(input)) {
				throw new ArgumentException("Input cannot be null or empty.", "input");
			}
			
			//prepare for parsing
			string[] parts = input.Split(new char[] { '.' });
			// Splitting "1.2.3" gives three parts. A single number such as "7", or five dotted
			// parts, is rejected before any number is parsed.
			if (parts.Length < 2 || parts.Length > 4) {
				throw new ArgumentException("Input has the wrong format.", "input");
			}
			
			VersionInfo version = new VersionInfo();
			version.Major = int.Parse(parts[0]);
			version.Minor = int.Parse(parts[1]);
			
			if (parts.Length >= 3) {
				version.Revision = int.Parse(parts[2]);
			}
			if (parts.Length >= 4) {
				version.Build = int.Parse(parts[3]);
			}
			
			return version;
		}
		
		/// <summary>
		/// Tries to parse the specified input string for version number.
		/// </summary>
		/// <returns><c>true</c>, if version number parsing succeeded, <c>false</c> otherwise.</returns>
		/// <param name="input">Version number string to parse.</param>
		/// <param name="versionInfo">Resulting VersionInfo.</param>
		public static bool TryParse(string input, out VersionInfo versionInfo)
		{
			// Every exception from Parse is caught, so null, empty input, a wrong part count, bad
			// digits and overflow all give false with a null result.
			try {
				versionInfo = Parse(input);
				return true;
			} catch (Exception) {
				versionInfo = null;
				return false;
			}
		}
		
		/// <summary>
		/// Serves as a hash function for a <see cref="VersionInfo"/> object.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 0;

			hashCode =  (Major & 0xF)  << 28;
			hashCode |= (Minor & 0xFF) << 20;
			hashCode |= (Revision & 0xFF) << 12;
			hashCode |= Build & 0xFFF;

			return hashCode;
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="VersionInfo"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with the current <see cref="VersionInfo"/>.</param>
		public override bool Equals(object obj)
		{
			if (obj == null) {
				return false;
			}
			
			// This comparison uses the overloaded ==, which checks the reference first, so it does
			// not call back into this method.
			VersionInfo vi = obj as VersionInfo;
			if (vi == null) {
				return false;
			}
			
			// The -1 markers take part, so 1.2 and 1.2.0 are not equal.
			return Major == vi.Major && Minor == vi.Minor && Revision == vi.Revision && Build == vi.Build;
		}
		
		#region ICloneable implementation
		
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public object Clone()
		{
			// Private setters let the copy take all four values directly, including any -1
			// markers, without going through the checking constructors.
			return new VersionInfo { Major = Major, Minor = Minor, Revision = Revision, Build = Build };
		}
		
		#endregion
		
		#region IComparable implementation
		
		/// <summary>
		/// Compare the current object with the specified object and indicate if the current object
		/// precedes, follows, or occurs in the same position in the sort order as the specified object.
		/// </summary>
		/// <param name="other">Object to compare.</param>
		/// <returns>Value indicating the relative order of the objects being compared.</returns>
		/// <exception cref="System.ArgumentException"><paramref name="other"/> is not of type <c>VersionInfo</c>.</exception>
		public int CompareTo(object other)
		{
			// A null argument sorts before any instance. A non-VersionInfo argument throws instead
			// of returning an order.
			if (other == null) {
				return 1;
			}
			
			VersionInfo vi = other as VersionInfo;
			if (vi == null) {
				throw new ArgumentException("Argument must be of type VersionInfo", "other");
			}
				
			return CompareTo(vi);
		}
		
		#endregion
		
		#region IComparable<VersionInfo> implementation
		
		/// <summary>
		/// Compare the current object with the specified object and indicate if the current object
		/// precedes, follows, or occurs in the same position in the sort order as the specified object.
		/// </summary>
		/// <param name="other">Object to compare.</param>
		/// <returns>Value indicating the relative order of the objects being compared.</returns>
		public int CompareTo(VersionInfo other)
		{
			if (other == null) {
				return 1;
			}
			
			// Parts are compared from most to least significant, and the first difference decides.
			// For 1.2 against 1.2.0, the revision -1 is below 0, so the result is -1 and the
			// shorter version sorts first.
			if (Major != other.Major) {
				return Major > other.Major ? 1 : -1;
			}
				
			if (Minor != other.Minor) {
				return Minor > other.Minor ? 1 : -1;
			}
				
			if (Revision != other.Revision) {
				return Revision > other.Revision ? 1 : -1;
			}
				
			if (Build == other.Build) {
				return 0;
			}
				
			return Build > other.Build ? 1 : -1;
		}
		
		#endregion

		#region IEquatable<VersionInfo> implementation
		
		/// <summary>
		/// Determines whether the specified <see cref="VersionInfo"/> is equal to the current instance of the <see cref="VersionInfo"/>.
		/// </summary>
		/// <param name="other">The VersionInfo to compare with the current object.</param>
		public bool Equals(VersionInfo other)
		{
			if (other == null) {
				return false;
			}
			
			return Major == other.Major && Minor == other.Minor && Revision == other.Revision && Build == other.Build;
		}
		
		#endregion
		
		/// <summary>
		/// Returns the version number with all of its available parts.
		/// </summary>
		public override string ToString()
		{
			return ToString(4);
		}
		
		/// <summary>
		/// Returns the version number consisting of the requested number of version number parts.
		/// </summary>
		/// <param name="fieldCount">Number of requested version number parts (from 1 (major one) to 4 (major.minor.revision.build)).</param>
		public string ToString(int fieldCount)
		{
			if (fieldCount == 1) {
				return Major.ToString();
			}
			
			if (fieldCount == 2) {
				return Major + "." + Minor;
			}
			
			// A fieldCount of 0 or below also ends with "Major.Minor", and values above 4 behave
			// like 4. Absent parts (-1) are never written.
			string versionString = Major + "." + Minor;
			
			if (fieldCount >= 3 && Revision >= 0) {
				versionString += "." + Revision;
			}
			if (fieldCount >= 4 && Build >= 0) {
				versionString += "." + Build;
			}
			
			return versionString;
		}

		#region Operators
		
		public static bool operator !=(VersionInfo vi1, VersionInfo vi2)
		{
			// Defined through ==, so null handling is the same for both operators.
			return !(vi1 == vi2);
		}
		
		public static bool operator <(VersionInfo vi1, VersionInfo vi2)
		{
			// Only a null left operand throws. A null right operand goes to CompareTo, which ranks
			// it below any version, so vi < null is false and vi > null is true.
			if (vi1 == null) {
				throw new ArgumentNullException("vi1");
			}
			
			return vi1.CompareTo(vi2) < 0;
		}
		
		public static bool operator <=(VersionInfo vi1, VersionInfo vi2)
		{
			if (vi1 == null) {
				throw new ArgumentNullException("vi1");
			}
			
			return vi1.CompareTo(vi2) <= 0;
		}
		
		public static bool operator ==(VersionInfo vi1, VersionInfo vi2)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(vi1, null)) {
				return System.Object.ReferenceEquals(vi2, null);
			}
			
			// A non-null left operand defers to Equals(VersionInfo), which returns false when the
			// right operand is null.
			return vi1.Equals(vi2);
		}
		
		public static bool operator >(VersionInfo vi1, VersionInfo vi2)
		{
			if (vi1 == null) {
				throw new ArgumentNullException("vi1");
			}
			
			return vi1.CompareTo(vi2) > 0;
		}
		
		public static bool operator >=(VersionInfo vi1, VersionInfo vi2)
		{
			if (vi1 == null) {
				throw new ArgumentNullException("vi1");
			}
			
			return vi1.CompareTo(vi2) >= 0;
		}
		
		#endregion
	}
}
