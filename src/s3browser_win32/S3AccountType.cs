/*
 * Defines the account kinds as fixed integer values, with Unknown set to -1.
 */
namespace s3browser_win32
{
   /// <summary>
        /// Account type
        /// </summary>
        public enum S3AccountType
        {
            /// <summary>
            /// The values are not contiguous: GovCloudFips is 33 and AssumeRole is 44.
            /// </summary>
            Default = 0, Compatible = 1, China = 2, GovCloud = 3, GovCloudFips = 33, Ec2Role = 4, AssumeRole = 44, EnvironmentVariables = 5, ConfigFile = 6, Unknown = -1
        }
}
