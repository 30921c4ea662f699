
namespace FyberPlugin
{
    /// <summary>
    /// This enum represents the user's education level.
    /// </summary>
    public enum UserEducation
    {
        /// <summary>
        /// This value can indicate unique situations where the education level couldn't be labeled as other value
		/// or not disclosed by the user.
        /// </summary>
        other,
        /// <summary>
        /// None education level
        /// </summary>
        none,
        /// <summary>
        /// High-school education level
        /// </summary>
        high_school,
        /// <summary>
        /// In-college education level
        /// </summary>
        in_college,
        /// <summary>
        /// Some-college education level
        /// </summary>
        some_college,
        /// <summary>
        /// Associates education level
        /// </summary>
        associates,
        /// <summary>
        /// Bachelors education level
        /// </summary>
        bachelors,
        /// <summary>
        /// Masters education level
        /// </summary>
        masters,
        /// <summary>
        /// Doctorate education level
        /// </summary>
        doctorate
    }

    /// <summary>
    /// This enum represents the users internet connection.
    /// </summary>
    public enum UserConnection
    {
        /// <summary>
        /// Wifi connection
        /// </summary>
        wifi,
        /// <summary>
        /// 3G connection
        /// </summary>
        three_g
    }
}
