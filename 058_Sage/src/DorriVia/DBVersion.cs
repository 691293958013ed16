namespace DorriVia
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Represents a version number for a database component.
    /// </summary>
    [Serializable]
    public sealed class DBVersion : IComparable, IComparable<DBVersion>, IEquatable<DBVersion>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DBVersion"/> class.
        /// </summary>
        public DBVersion()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DBVersion"/> class.
        /// </summary>
        /// <param name="version">The version string.</param>
        public DBVersion(string version)
        {
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            // The version must have exactly four dot-separated parts, so "1.2.3" and "1.2.3.4.5"
            // both throw ArgumentException.
            string[] components = version.Split('.');
            if (components.Length != 4)
            {
                throw new ArgumentException("version does not contain four components.");
            }

            // Invariant culture keeps parsing independent of the thread culture. A non-numeric
            // part makes Convert throw FormatException.
            this.Major = Convert.ToInt32(components[0], CultureInfo.InvariantCulture);
            this.Minor = Convert.ToInt32(components[1], CultureInfo.InvariantCulture);
            this.Build = Convert.ToInt32(components[2], CultureInfo.InvariantCulture);

            string revisionString = string.Format(CultureInfo.InvariantCulture, "0.{0}", components[3]);
            this.Revision = Convert.ToDouble(revisionString, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DBVersion"/> class.
        /// </summary>
        /// <param name="major">The major version.</param>
        /// <param name="minor">The minor version.</param>
        /// <param name="build">The build version.</param>
        /// <param name="revision">The revision version.</param>
        public DBVersion(int major, int minor, int build, double revision)
        {
            this.Major = major;
            this.Minor = minor;
            this.Build = build;
            this.Revision = revision;
        }

        /// <summary>
        /// Gets the empty instance of <see cref="DBVersion"/>.
        /// </summary>
        public static DBVersion Empty { get; } = new DBVersion();

        /// <summary>
        /// Gets a value indicating whether the version info is empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return this.CompareTo(DBVersion.Empty) == 0; }
        }

        /// <summary>
        /// Gets the Major version number.
        /// </summary>
        /// <value>The Major version number.</value>
        public int Major { get; set; }

        /// <summary>
        /// Gets the Minor version.
        /// </summary>
        /// <value>The Minor version.</value>
        public int Minor { get; set; }

        /// <summary>
        /// Gets the Build version.
        /// </summary>
        /// <value>The Build version.</value>
        public int Build { get; set; }

        /// <summary>
        /// Gets the Revision version.
        /// </summary>
        /// <value>The Revsion version.</value>
        public double Revision { get; set; }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="version1">The version 1.</param>
        /// <param name="version2">The version 2.</param>
        /// <returns>True if equal false if not.</returns>
        public static bool operator ==(DBVersion version1, DBVersion version2)
        {
            // Null cases are settled here before CompareTo, which would otherwise return -1 for a
            // null argument.
            if (((object)version1 == null) && ((object)version2 == null))
            {
                return true;
            }

            if ((object)version1 == null)
            {
                return false;
            }

            if ((object)version2 == null)
            {
                return false;
            }

            // The same reference is equal without comparing any fields.
            if ((object)version1 == (object)version2)
            {
                return true;
            }

            return version1.CompareTo(version2) == 0;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="version1">The version 1.</param>
        /// <param name="version2">The version 2.</param>
        /// <returns>True if not equal false if is equal.</returns>
        public static bool operator !=(DBVersion version1, DBVersion version2)
        {
            return !(version1 == version2);
        }

        /// <summary>
        /// Implements the operator &gt;.
        /// </summary>
        /// <param name="version1">The version 1.</param>
        /// <param name="version2">The version 2.</param>
        /// <returns>True if
        /// major version of <paramref name="version1"/> is greater than the major version of <paramref name="version2"/>
        /// or the minor version of <paramref name="version1"/> is greather
        /// than the minor version of <paramref name="version2"/>
        /// or the build version of <paramref name="version1"/> is greater
        /// than the build version of <paramref name="version2"/>
        /// ; otherwise false.</returns>
        /// <seealso cref="DBVersion.CompareTo(DBVersion)"/>
        public static bool operator >(DBVersion version1, DBVersion version2)
        {
            // Null cases are settled before CompareTo, following the same pattern as the ==
            // operator.
            if (((object)version1 == null) && ((object)version2 == null))
            {
                return true;
            }
            if ((object)version1 == null)
            {
                return false;
            }
            if ((object)version2 == null)
            {
                return false;
            }
            return version1.CompareTo(version2) > 0;
        }

        /// <summary>
        /// Implements the operator &lt;.
        /// </summary>
        /// <param name="version1">The version 1.</param>
        /// <param name="version2">The version 2.</param>
        /// <returns>True if
        /// major version of <paramref name="version1"/> is less than the major version of <paramref name="version2"/>
        /// or the minor version of <paramref name="version1"/> is less
        /// than the minor version of <paramref name="version2"/>
        /// or the build version of <paramref name="version1"/> is less
        /// than the build version of <paramref name="version2"/>
        /// ; otherwise false.</returns>
        /// <seealso cref="DBVersion.CompareTo(DBVersion)"/>
        public static bool operator <(DBVersion version1, DBVersion version2)
        {
            if (((object)version1 == null) && ((object)version2 == null))
            {
                return true;
            }
            if ((object)version1 == null)
            {
                return false;
            }
            if ((object)version2 == null)
            {
                return false;
            }
            return version1.CompareTo(version2) < 0;
        }

        /// <summary>
        /// Implements the operator &gt;=.
        /// </summary>
        /// <param name="version1">The version 1.</param>
        /// <param name="version2">The version 2.</param>
        /// <returns>True if
        /// <see cref="DBVersion"/> are equal or <paramref name="version1"/> is greater than <paramref name="version2"/>.
        /// </returns>
        public static bool operator >=(DBVersion version1, DBVersion version2)
        {
            if (((object)version1 == null) && ((object)version2 == null))
            {
                return true;
            }

            if ((object)version1 == null)
            {
                return false;
            }

            if ((object)version2 == null)
            {
                return false;
            }

            // This is built from > and ==, and each of those already handles null on its own.
            return (version1 > version2) || (version1 == version2);
        }

        /// <summary>
        /// Implements the operator &lt;=.
        /// </summary>
        /// <param name="version1">The version 1.</param>
        /// <param name="version2">The version 2.</param>
        /// <returns>True if
        /// <see cref="DBVersion"/> are equal or <paramref name="version1"/> is less than <paramref name="version2"/>.
        /// </returns>
        public static bool operator <=(DBVersion version1, DBVersion version2)
        {
            if (((object)version1 == null) && ((object)version2 == null))
            {
                return true;
            }

            if ((object)version1 == null)
            {
                return false;
            }

            if ((object)version2 == null)
            {
                return false;
            }

            return (version1 < version2) || (version1 == version2);
        }

        /// <summary>
        /// Compares the current instance to a specified <see cref="DBVersion"/> object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>A 32-bit signed integer indicating the relative order
        /// of this version number and <paramref name="obj"/>. <br/>
        /// Less than zero if this instance is an earlier version than
        /// <paramref name="obj"/>; zero if this instance is the same version
        /// as <paramref name="obj"/>; greater than zero if this instance is a
        /// later version than <paramref name="obj"/>; 
        /// -1 if <paramref name="obj"/> is null.
        /// </returns>
        public int CompareTo(object obj)
        {
            // A null or a non-DBVersion argument always sorts as -1, which places this instance
            // first.
            if (obj == null)
            {
                return -1;
            }

            DBVersion toCompare = obj as DBVersion;

            if (toCompare == null)
            {
                return -1;
            }

            return this.CompareTo(toCompare);
        }

        /// <summary>
        /// Compares the current instance to a specified <see cref="DBVersion"/>
        /// object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>A 32-bit signed integer indicating the relative order
        /// of this version number and <paramref name="other"/>. <br/>
        /// Less than zero if this instance is an earlier version than
        /// <paramref name="other"/>; zero if this instance is the same version
        /// as <paramref name="other"/>; greater than zero if this instance is a
        /// later version than <paramref name="other"/>; 
        /// -1 if <paramref name="other"/> is null.
        /// </returns>
        public int CompareTo(DBVersion other)
        {
            if (other == null)
            {
                return -1;
            }

            // Fields take precedence in the order Major, Minor, Build, Revision, and the first
            // field that differs decides the result.
            if (this.Major > other.Major)
            {
                return 1;
            }

            if (this.Major < other.Major)
            {
                return -1;
            }

            if (this.Minor > other.Minor)
            {
                return 1;
            }

            if (this.Minor < other.Minor)
            {
                return -1;
            }

            if (this.Build > other.Build)
            {
                return 1;
            }

            if (this.Build < other.Build)
            {
                return -1;
            }

            // Revision compares as a fraction, so a stored 0.5 is greater than 0.25.
            if (this.Revision > other.Revision)
            {
                return 1;
            }

            if (this.Revision < other.Revision)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Converts the value of the current DBVersion instance to its equivalent formatted string representation.
        /// </summary>
        /// <returns>
        /// If <see cref="Revision"/> is zero or less, the version is displayed as <see cref="Major"/>.<see cref="Minor"/>.<see cref="Build"/>.<see cref="Revision"/>;
        /// otherwise, it adds <see cref="Revision"/> to the build version and displays the version as <see cref="Major"/>.<see cref="Minor"/>.{Build+Revision}
        /// <br />
        /// Where the results
        /// are formatted with at least 2 digits for <see cref="Major"/>, 2-digits for <see cref="Minor"/>, and the sum of <see cref="Build"/> and <see cref="Revision"/>
        /// is shown with up to 6 digits following the decimal point.
        /// </returns>
        public override string ToString()
        {
            // A positive revision is folded into the build number. For example, 10,2,3,0.25
            // formats as "10.02.03.25000".
            if (this.Revision > 0)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:##00}.{1:00}.{2:00.00000#}", this.Major, this.Minor, this.Build + this.Revision);
            }

            // A zero or negative revision keeps four parts. For example, 1,2,3,0 formats as
            // "01.02.03.000000".
            return string.Format(CultureInfo.InvariantCulture, "{0:##00}.{1:00}.{2:00}.{3:00000#}", this.Major, this.Minor, this.Build, this.Revision);
        }

        /// <summary>
        /// Determines whether the specified <see cref="obj"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The other object to compare against.</param>
        /// <returns>True if equal; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            DBVersion objectAsDBVersion; 
            if ((objectAsDBVersion = obj as DBVersion) != null)
            {
                return this.Equals(objectAsDBVersion);
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified <see cref="DBVersion"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The DBVersion object to compare against.</param>
        /// <returns>True if objects are equal; otherwise false.</returns>
        public bool Equals(DBVersion other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Each field must match exactly, and Revision uses exact double equality.
            if (this.Revision != other.Revision)
            {
                return false;
            }

            if (this.Build != other.Build)
            {
                return false;
            }

            if (this.Minor != other.Minor)
            {
                return false;
            }

            if (this.Major != other.Major)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from ToString, which is built from all four fields, so versions that
            // are equal field by field produce the same hash.
            return ToString().GetHashCode();
        }
    }
}
