namespace JaldeMex.Historian.CwsDataAccess
{
    using System;
    using System.IdentityModel.Selectors;
    using Citect.Historian.HistorianAccessLayer;
    using Citect.Historian.HistorianAccessLayer.Configuration;
    using JaldeMex.Historian.CwsDataAccess.Properties;

    /// <summary>
    /// WCF user name and password validator: signs the caller in at the historian and keeps the
    /// signed-in user for the service's calls
    /// </summary>
    public class CustomUserNameValidator : UserNamePasswordValidator
    {
        // The user of the last successful sign-in, shared by every validator instance
        private static User _cachedUser;

        /// <summary>
        /// Signs the user in; an empty or unknown user name and a wrong password are faults
        /// </summary>
        /// <param name="userName">user name</param>
        /// <param name="password">password</param>
        public override void Validate(string userName, string password)
        {
            if (String.IsNullOrEmpty(userName))
            {
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidUserName, String.Empty);
            }

            try
            {
                _cachedUser = User.Authenticate(userName, password);
            }
            catch (ConfigurationStoreElementNotFoundException exception)
            {
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidUserName, exception.Message);
            }
            catch (ConfigurationStorePermissionDeniedException exception)
            {
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidPassword, exception.Message);
            }
        }

        /// <summary>
        /// Returns the signed-in user
        /// </summary>
        /// <returns>User kept by Validate</returns>
        /// <exception cref="InvalidOperationException">No user has signed in</exception>
        public User CachedUser()
        {
            if (_cachedUser == null)
            {
                throw new InvalidOperationException(Resource.InvalidCachedUser);
            }

            return _cachedUser;
        }
    }
}
