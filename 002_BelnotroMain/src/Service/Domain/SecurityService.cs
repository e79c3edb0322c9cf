/*
 * Runs login, license checks and product-key upgrades for the desktop client. A static class holds
 * the credentials of the latest attempt and the current user and group ids. Login picks a path
 * from what is stored locally and whether a connection exists. It then calls GetLoginInfo, which
 * runs the silent check and the login and registration dialogs on the UI thread and verifies each
 * entry through VerifyUsernameAndPassword. On success PerformValidatedLogin makes the user current
 * and opens a session. Upgrade checks a key locally, registers it, refreshes cached licenses and
 * raises VersionStateChanged.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Services;
using Belnotro.AppCloud.Licensing;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.View;
using Belnotro.Main.View.Common;
using Belnotro.ServiceModel;
using Belnotro.SessionTracking;

namespace Belnotro.Main.Service.Domain
{
    internal static class SecurityService
    {
        /// <summary>
        /// Lock taken by GetCredentials, InvalidCredentials and the id properties when they read
        /// the shared fields below.
        /// </summary>
        private static object sm_serviceLock = new object();
        /// <summary>
        /// Overwritten at the start of every VerifyUsernameAndPassword call, before any check is
        /// made, so GetCredentials can return values from an attempt that later failed.
        /// </summary>
        private static string sm_username = string.Empty;
        private static string sm_password = string.Empty;
        /// <summary>
        /// Stays -1 until a verification succeeds, then holds the id that GetLicenseDetails
        /// reported for the verified username.
        /// </summary>
        private static int sm_userId = -1;
        private static int sm_groupId = -1;
        /// <summary>
        /// Cleared for the duration of Login and restored in its finally block, so
        /// InvalidCredentials does not open a second login while one is already running.
        /// </summary>
        private static bool sm_promptIfNecessary = true;
        /// <summary>
        /// VerifyUsernameAndPassword rejects a new trial user when the count is above this value,
        /// while IsMaxNumberTrialUsersReached reports true once the count equals it.
        /// </summary>
        private const int MaxNumberTrialUsersOnMachine = 2;
        private const string UnableToConnect = "Unable to connect to cloud-service.example.  Try again in a few minutes.";

        #region Event Handling
        /// <summary>
        /// Raised by Login with a null sender once a login resolves to a user.
        /// </summary>
        public static event EventHandler CurrentUserChanged;
        #endregion

        /// <summary>
        /// Both values are read inside one lock so the caller gets them as a single pair; they
        /// belong to the latest verification attempt, not necessarily the logged-in user.
        /// </summary>
        internal static void GetCredentials(out string username, out string password)
        {
            lock (sm_serviceLock)
            {
                username = sm_username;
                password = sm_password;
            }
        }

        /// <summary>
        /// Returns true only when prompting is allowed and a fresh interactive login produces a
        /// user; while another Login is running it returns false at once.
        /// </summary>
        internal static bool InvalidCredentials(InvalidCredentialsReason reason)
        {
            bool promptIfNecessary;
            lock (sm_serviceLock)
            {
                promptIfNecessary = sm_promptIfNecessary;
            }

            // A null username skips the stored-user branch of Login, so the user sees a blank
            // login form, or the no-connection message when no users are stored.
            if (promptIfNecessary && Login(null, true, true) != null)
            {
                return true;
            }

            return false;
        }

        public static int CurrentUserId
        {
            get
            {
                lock (sm_serviceLock)
                {
                    return sm_userId;
                }
            }
        }

        public static int CurrentUserGroupId
        {
            get
            {
                lock (sm_serviceLock)
                {
                    return sm_groupId;
                }
            }
        }

        /// <summary>
        /// Centers a registration form on the application and tries InitialLogin for the user saved
        /// in preferences, returning false when that yields no user.
        /// </summary>
        public static bool ForceLogin()
        {
            bool loggedIn = true;
            using (RegistrationRequiredForm registration = new RegistrationRequiredForm())
            {
                registration.StartPosition = FormStartPosition.Manual;
                Point cp = UIService.CalculateAppCenter();
                registration.Left = cp.X - registration.Width / 2;
                registration.Top = cp.Y - registration.Height / 2;

                // The body always breaks, so this loop runs at most once and acts as a single null
                // check.
                while (InitialLogin(UserPreferencesManager.CurrentUser) == null)
                {
                    loggedIn = false;
                    break;
                }
            }
            return loggedIn;
        }

        /// <summary>
        /// Never forces password entry and hides Cancel, so a stored password is first tried
        /// without showing a dialog.
        /// </summary>
        public static UserCredentials InitialLogin(string username)
        {
            return Login(username, false, false);
        }

        /// <summary>
        /// Chooses one of four paths: a named stored user, other stored users, a first registration
        /// with a connection, or refusal without one. Every path except the refusal goes through
        /// GetLoginInfo and PerformValidatedLogin. It returns null when the user cancels or nothing
        /// verifies.
        /// </summary>
        public static UserCredentials Login(string username, bool requirePasswordEntry, bool showCancelButton)
        {
            UserCredentials user = null;
            sm_promptIfNecessary = false;

            try
            {
                // A null or empty username skips the lookup, so user stays null and the later
                // branches decide.
                if ((username != null) && (username != String.Empty))
                {
                    user = UserPreferencesManager.GetUser(username);
                }

                if (user != null)
                {
                    // When a stored password exists and entry is not forced, it is passed on, and
                    // GetLoginInfo verifies it silently before showing any form.
                    if ((!requirePasswordEntry) && ((user.Password != null) && (user.Password != string.Empty)))
                    {
                        int numberDaysLeft;
                        bool usingPaidLicense;
                        string username1 = user.Username;
                        string password1 = user.Password;

                        if (GetLoginInfo(false, showCancelButton, ref username1, ref password1, out numberDaysLeft, out usingPaidLicense))
                        {
                            user = PerformValidatedLogin(username1, password1, numberDaysLeft, usingPaidLicense);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // Here the password is blank, so GetLoginInfo skips its silent check and
                        // opens the login form with the username already filled in.
                        int numberDaysLeft;
                        bool usingPaidLicense;
                        string username1 = user.Username;
                        string password1 = string.Empty;

                        if (GetLoginInfo(false, showCancelButton, ref username1, ref password1, out numberDaysLeft, out usingPaidLicense))
                        {
                            user = PerformValidatedLogin(username1, password1, numberDaysLeft, usingPaidLicense);
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                else if (UserPreferencesManager.Users.Count > 0)
                {
                    int numberDaysLeft;
                    bool usingPaidLicense;
                    string username1 = string.Empty;
                    string password1 = string.Empty;

                    if (GetLoginInfo(false, showCancelButton, ref username1, ref password1, out numberDaysLeft, out usingPaidLicense))
                    {
                        user = PerformValidatedLogin(username1, password1, numberDaysLeft, usingPaidLicense);
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (NetworkService.IsInternetConnectionAvailable)
                {
                    int numberDaysLeft;
                    bool usingPaidLicense;
                    string username1 = string.Empty;
                    string password1 = string.Empty;

                    if (GetLoginInfo(false, showCancelButton, ref username1, ref password1, out numberDaysLeft, out usingPaidLicense))
                    {
                        user = PerformValidatedLogin(username1, password1, numberDaysLeft, usingPaidLicense);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    MessageBox.Show("You must be connected to the Internet to register.",
                        "Internet Connection Required");
                    return null;
                }

                // Subscribers are told only when a user was actually resolved.
                if (user != null)
                {
                    //Invoke the event to notify that a user logged in
                    if (CurrentUserChanged != null)
                    {
                        CurrentUserChanged(null, EventArgs.Empty);
                    }
                }

                SessionOperationService.Instance.AppSession.ActiveUserSession.IsFreeTrial = (user.LicenseType == LicenseType.Trial) ? true : false;
            }
            finally { sm_promptIfNecessary = true; }

            return user;
        }

        /// <summary>
        /// Returns true with the verified username and password in the ref parameters. On false
        /// they are left unchanged, while numberDaysLeft and usingPaidLicense are still written.
        /// registerFirst picks which form the first loop pass shows. All work happens in a delegate
        /// whose captured locals carry results back after it runs on the UI thread.
        /// </summary>
        private static bool GetLoginInfo(bool registerFirst, bool showCancelButton, ref string username, ref string password, 
            out int numberDaysLeft, out bool usingPaidLicense)
        {
            bool isValidated = false;
            string usernameLocal = username;
            string passwordLocal = password;
            int numberDaysLeftLocal = 0;
            bool usingPaidLicenseLocal = false;
            bool newUserRegistered = false;

            // Snapshot taken before any verification. Verifying a new user increments
            // NumExistingUsersAdded, and restoring this value undoes that for freshly registered
            // users. For example, 1 becomes 2 on verification and is set back to 1.
            int numExistingUsersAdded = SessionOperationService.Instance.AppSession.NumExistingUsersAdded;

            ThreadStart threadStart_loginInfo = delegate
            {
                bool verified = false;
                bool exitLoop = false;

                // Silent attempt with the values passed in. If it succeeds no form is shown; if it
                // fails, its error text is dropped and the dialog loop starts.
                if (!string.IsNullOrEmpty(usernameLocal) && !string.IsNullOrEmpty(passwordLocal))
                {
                    string errorText;
                    verified = SecurityService.VerifyUsernameAndPassword(usernameLocal, passwordLocal,
                        out numberDaysLeftLocal, out usingPaidLicenseLocal, out errorText);
                    if (verified)
                    {
                        isValidated = true;
                        exitLoop = true;
                    }
                }

                // Each pass shows one form. The loop ends only on Cancel or on credentials that
                // pass verification.
                while (!exitLoop)
                {
                    if (registerFirst)
                    {
                        usernameLocal = string.Empty;
                        using (RegForm rf = new RegForm())
                        {
                            rf.StartPosition = FormStartPosition.Manual;
                            Point cp = UIService.CalculateAppCenter();
                            rf.Left = cp.X - rf.Width / 2;
                            rf.Top = cp.Y - rf.Height / 2;

                            // The main window owns the dialog when it exists, so the dialog stays
                            // in front of it.
                            DialogResult result = (PathManagerApplication.IsCreated) ? rf.ShowDialog(PathManagerApplication.PathManager) : rf.ShowDialog();
                            // Cleared whatever the result, so a cancelled registration returns to
                            // the login form on the next pass.
                            registerFirst = false;
                            if (result == DialogResult.OK)
                            {
                                usernameLocal = rf.UserName;
                                passwordLocal = rf.Password;
                                exitLoop = true;
                                isValidated = true;
                                newUserRegistered = true;
                            }
                        }
                    }
                    else
                    {
                        using (LoginForm lf = new LoginForm())
                        {
                            lf.ValidateUser = true;
                            lf.Username = usernameLocal;
                            lf.ShowInTaskbar = true;
                            lf.ShowCancelButton = showCancelButton;
                            lf.StartPosition = FormStartPosition.Manual;
                            Point cp = UIService.CalculateAppCenter();
                            lf.Left = cp.X - lf.Width / 2;
                            lf.Top = cp.Y - lf.Height / 2;

                            DialogResult result = (PathManagerApplication.IsCreated) ? lf.ShowDialog(PathManagerApplication.PathManager) : lf.ShowDialog();

                            // Cancel ends the loop unvalidated. Any other result sets the next
                            // pass to show registration, so a non-OK, non-Cancel result switches
                            // to the registration form, and OK accepts the typed credentials.
                            if (result == DialogResult.Cancel)
                            {
                                exitLoop = true;
                                isValidated = false;
                            }
                            else
                            {
                                registerFirst = true;
                                if (result == DialogResult.OK)
                                {
                                    usernameLocal = lf.Username;
                                    passwordLocal = lf.Password;
                                    exitLoop = true;
                                    isValidated = true;
                                }
                            }
                        }
                    }

                    if (exitLoop)
                    {
                        // Credentials from either form are checked online or against the cache
                        // here, and a registration counts only once this check passes.
                        if (isValidated && (!verified))
                        {
                            string errorText;
                            isValidated = SecurityService.VerifyUsernameAndPassword(usernameLocal, passwordLocal,
                                out numberDaysLeftLocal, out usingPaidLicenseLocal, out errorText);

                            if (isValidated)
                            {
                                exitLoop = true;

                                // check if user is the first user and the freeTrial machine number increment should happen
                                // then reset the numExisting users added, else continue as normal
                                if (newUserRegistered)
                                {
                                    //ingore any trail users added previously if it's a new user
                                    SessionOperationService.Instance.AppSession.NumExistingUsersAdded = numExistingUsersAdded;
                                }
                            }
                            else
                            {
                                // A rejected entry clears both fields and shows the error. The
                                // loop then reopens the form that registerFirst now selects:
                                // registration after a login-form OK, login after a registration
                                // OK.
                                exitLoop = false;
                                isValidated = false;
                                usernameLocal = string.Empty;
                                passwordLocal = string.Empty;
                                MessageBox.Show(errorText, "Login Failed");
                            }
                        }
                    }
                }


            };
                
            // Invoke blocks until the delegate returns, so the captured locals are final when read
            // below, whichever thread called.
            if (PathManagerApplication.IsCreated && PathManagerApplication.PathManager.InvokeRequired)
            {
                PathManagerApplication.PathManager.Invoke(threadStart_loginInfo);
            }
            else
            {
                threadStart_loginInfo();
            }
            
            // Days and paid state are copied out even on failure, but username and password are
            // only replaced on success.
            numberDaysLeft = numberDaysLeftLocal;
            usingPaidLicense = usingPaidLicenseLocal;

            if (isValidated)
            {
                username = usernameLocal;
                password = passwordLocal;
            }

            return isValidated;
        }

        /// <summary>
        /// Verifies online with the licensing service when a connection exists. It falls back to
        /// cached user data when the service is unreachable or there is no connection. Online it
        /// also enforces the trial-user limit, offers a purchase when time has run out, and records
        /// newly added users. On failure it returns false with a message in errorText.
        /// </summary>
        public static bool VerifyUsernameAndPassword(string username, string password, out int numberDaysLeft, 
            out bool usingPaidLicense, out string errorText)
        {
            bool success = false;
            errorText = string.Empty;
            numberDaysLeft = 0;
            usingPaidLicense = false;

            int userId = -1;
            int groupId = -1;

            sm_username = username;
            sm_password = password;

            // The machine id comes from the cached machine license, or else from MachineIdHelper
            // when that holds a non-empty Guid. Otherwise the request goes out without one.
            ClientLicense clientLicense = CachedLicenseManager.GetMachineLicense();
            LicenseRequest request = new LicenseRequest(new ClientMachineInformation());

            if (clientLicense != null)
            {
                request.Request.MachineId = clientLicense.MachineId;
            }
            else
            {
                Guid machineId = MachineIdHelper.Get();
                if (machineId != Guid.Empty)
                {
                    request.Request.MachineId = machineId;
                }
            }

            if (NetworkService.IsInternetConnectionAvailable)
            {
                // Online with an empty username or password, no branch runs and the method ends
                // with false and an empty errorText.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    string serviceErrorText = string.Empty;
                    bool unableToConnect = false;

                    try
                    {
                        LicensingService service = new LicensingService();
                        LicenseResponse response = service.GetLicense(request);

                        // A null response is reported as a credential mismatch, not as a
                        // connection problem.
                        if (response == null)
                        {
                            errorText = "Your Username and Password do not match those registered with Belnotro.";
                            return false;
                        }

                        // Every returned license is cached. A Machine license also stores its
                        // machine id locally when the local id is empty or differs.
                        foreach (ClientLicense license in response.Result)
                        {
                            if (license.LicenseType == LicenseType.Machine)
                            {
                                Guid machineId = MachineIdHelper.Get();

                                if ((machineId == Guid.Empty) || (machineId != license.MachineId))
                                {
                                    MachineIdHelper.Set(license.MachineId);
                                }
                            }

                            CachedLicenseManager.UpdateLicense(license);
                        }

                        // Ids and license state are read after the cache update above, so they
                        // reflect the licenses just returned.
                        SessionOperationService.GetLicenseDetails(username, out userId, out groupId, 
                            out usingPaidLicense, out numberDaysLeft);

                        sm_userId = userId;
                        sm_groupId = groupId;
                        success = true;
                    }
                    catch (FaultException<GeneralFault>)
                    {
                        // Service faults, timeouts, communication errors and a missing service all
                        // lead to the cached-credential fallback below.
                        unableToConnect = true;
                    }
                    catch (FaultException ex) when (ex.Code.Name == "FailedAuthentication")
                    {
                        // The licence server's refusal, unwrapped where the binding has no message security.
                        errorText = "Your Username and Password do not match those registered with Belnotro.";
                        // FaultException derives from CommunicationException, so a fault with any
                        // other code name skips this handler and reaches the
                        // CommunicationException handler, which treats it as a connection failure.
                        return false;
                    }
                    catch (TimeoutException)
                    {
                        unableToConnect = true;
                    }
                    catch (CommunicationException)
                    {
                        unableToConnect = true;
                    }
                    catch (ServiceNotFoundException)
                    {
                        unableToConnect = true;
                    }
                    catch (Belnotro.ServiceModel.ClockSkewException)
                    {
                        // Clock skew is reported straight away and does not fall back to cached
                        // credentials.
                        errorText = "To communicate with Belnotro, your computer clock must be accurate. Please set your computer to the current time.";
                        return false;
                    }

                    // If call to NetworkValidation Service faulds, see if user/pw has logged in correctly in the past, then they're ok
                    if (unableToConnect)
                    {
                        // Fallback allows only a user stored on this machine whose password
                        // matches the cached one.
                        UserCredentials lastUser = UserPreferencesManager.GetUser(username);
                        if (lastUser != null)
                        {
                            // Don't allow users to login if they have no password; otherwise they'll
                            // never get a chance to verify, and end up getting pssword issues when they get on
                            // the system.
                            if (string.IsNullOrEmpty(lastUser.Password))
                            {
                                errorText = "Cannot connect to cloud-service.example  to validate your login.  For more information go to GetSatisfaction.com/product-help.";
                                return false;
                            }

                            // Only allow them to login if the password matches.
                            if (CachedLicenseManager.ValidateUserPassword(username, password))
                            {
                                SessionOperationService.GetLicenseDetails(username, out userId, 
                                    out groupId, out usingPaidLicense, out numberDaysLeft);

                                sm_userId = userId;
                                sm_groupId = groupId;
                                success = true;
                            }
                            else
                            {
                                errorText = "Invalid Password.";
                                return false;
                            }
                        }
                        else
                        {
                            errorText = "Cannot connect to cloud-service.example  to validate your login.  For more information go to GetSatisfaction.com/product-help.";
                            return false;
                        }
                    }

                    // The limit applies only to unpaid users not yet added here. With a limit of
                    // 2, a new trial user is rejected once three or more Trial licenses are
                    // cached, and this user's freshly cached license counts.
                    if ((!usingPaidLicense) && (!UserPreferencesManager.UserAlreadyAdded(username)))
                    {
                        if (ComputeNumberTrialUsersOnMachine() > MaxNumberTrialUsersOnMachine)
                        {
                            errorText = "The maximum number of trial users has already been added to this machine.";
                            return false;
                        }
                    }

                    if (numberDaysLeft <= 0)
                    {
                        // After a purchase dialog closes with OK, the whole verification repeats,
                        // refreshing days, paid state and success. Any error from that run goes
                        // into serviceErrorText.
                        if (ShowPurchaseForm(username, numberDaysLeft, usingPaidLicense) == true)
                        {
                            success = VerifyUsernameAndPassword(username, password, out numberDaysLeft, out usingPaidLicense, out serviceErrorText);
                        }

                        if (numberDaysLeft <= 0)
                        {
                            errorText = usingPaidLicense ? "Your account has expired." : "Your trial account has expired.";
                            return false;
                        }
                    }

                    // Reached unverified only when the repeat run after a purchase failed yet left
                    // days above zero, so its error text is appended.
                    if (!success)
                    {
                        errorText = "Your Username and Password do not match those registered with Belnotro." + "  " + serviceErrorText;
                        return false;
                    }

                    // Counts each newly added user in the session counter, which GetLoginInfo
                    // resets for users who just registered.
                    if (UserPreferencesManager.UpdateUserInfo(username, password))  // return false if user already added
                    {
                        SessionOperationService.Instance.AppSession.NumExistingUsersAdded += 1;
                    }

                    return true;
                }
            }
            else
            {
                // Without a connection, only a user already stored with a password can log in,
                // checked against the cache, and an expired license cannot be renewed.
                var lastUser = UserPreferencesManager.GetUser(username);
                if (lastUser != null)
                {
                    // Don't allow users to login if they have no password; otherwise they'll
                    // never get a chance to verify, and end up getting pssword issues when they get on
                    // the system.
                    if (string.IsNullOrEmpty(lastUser.Password))
                    {
                        errorText = "You must be connected to the Internet to validate your password.";
                        return false;
                    }

                    // Only allow them to login if the password matches.
                    if (CachedLicenseManager.ValidateUserPassword(username, password))
                    {
                        SessionOperationService.GetLicenseDetails(username, out userId, out groupId, 
                            out usingPaidLicense, out numberDaysLeft);

                        sm_userId = userId;
                        sm_groupId = groupId;
                        success = true;
                    }
                    else
                    {
                        errorText = "Invalid Password.";
                        return false;
                    }
                }
                else
                {
                    errorText = "You must be connected to the Internet to create a new user. Please check your Internet connection and try again.";
                    return false;
                }

                if (numberDaysLeft <= 0)
                {
                    if (usingPaidLicense)
                    {
                        errorText = "Your account has expired, and you must be connected to the Internet to purchase a new key.";
                    }
                    else
                    {
                        errorText = "Your trial account has expired, and you must be connected to the Internet to purchase Belnotro.";
                    }
                    return false;
                }

                if (!success)
                {
                    errorText = "Your Username and Password do not match those registered with Belnotro.";
                    return false;
                }

                return true;
            }

            // Reached only online with an empty username or password, leaving errorText empty.
            return false;
        }

        public static bool IsMaxNumberTrialUsersReached
        {
            get
            {
                // With the limit of 2, this becomes true once two Trial licenses are cached.
                return (ComputeNumberTrialUsersOnMachine() >= MaxNumberTrialUsersOnMachine);
            }
        }

        /// <summary>
        /// Counts Trial licenses across every cached license, whichever user they belong to.
        /// </summary>
        private static int ComputeNumberTrialUsersOnMachine()
        {
            int numTrialUsers = 0;
            foreach (ClientLicense userLicense in CachedLicenseManager.GetAllLicenses())
            {

                if (userLicense.LicenseType == LicenseType.Trial)
                {
                    numTrialUsers++;
                }
            }
            return numTrialUsers;
        }

        /// <summary>
        /// Expects the user record added during verification. It makes the user current, opens a
        /// user session and copies the cached license type. Trial users see the purchase form after
        /// each login, and its result is ignored here.
        /// </summary>
        private static UserCredentials PerformValidatedLogin(string username, string password, int numberDaysLeft, bool usingPaidLicense)
        {
            UserCredentials user = UserPreferencesManager.GetUser(username);
            if (user != null)
            {
                UserPreferencesManager.CurrentUser = username;
                SessionOperationService.Instance.AppSession.CreateUserSession(username);

                ClientLicense userLicense = CachedLicenseManager.GetUserLicense(username);
                user.LicenseType = userLicense.LicenseType;

                if (userLicense.LicenseType == LicenseType.Trial)
                {
                    ShowPurchaseForm(username, numberDaysLeft, usingPaidLicense);
                }
            }

            return user;
        }

        /// <summary>
        /// Shows the upgrade dialog centered on the application and owned by the main window when
        /// that exists, returning true only when it closes with OK.
        /// </summary>
        private static bool ShowPurchaseForm(string username, int numberDaysLeft, bool usingPaidLicense)
        {
            DialogResult result;

            using (UpgradeForm upgradeForm = new UpgradeForm(username, numberDaysLeft, usingPaidLicense))
            {
                upgradeForm.StartPosition = FormStartPosition.Manual;
                Point cp = UIService.CalculateAppCenter();
                upgradeForm.Left = cp.X - upgradeForm.Width / 2;
                upgradeForm.Top = cp.Y - upgradeForm.Height / 2;

                result = (PathManagerApplication.IsCreated) ?
                    upgradeForm.ShowDialog(PathManagerApplication.PathManager) : upgradeForm.ShowDialog();
            }

            return (result == DialogResult.OK);
        }

        /// <summary>
        /// The key is checked locally before any service call. RegisterKey runs outside the try, so
        /// its exceptions reach the caller. Afterwards cached licenses are refreshed, refresh
        /// failures are swallowed, and the registration response is returned regardless.
        /// </summary>
        public static RegisterKeyResponse Upgrade(string username, string key)
        {
            bool valid = ValidateKey(key);

            if (valid)
            {
                RegisterKeyRequest request = new RegisterKeyRequest();
                LicensingService service = new LicensingService();
                RegisterKeyResponse response;

                request.ProductKey = key;
                response = service.RegisterKey(request);

                try
                {
                    // The refresh request carries no machine id, unlike the request built in
                    // VerifyUsernameAndPassword.
                    LicenseRequest getLicenseRequest = new LicenseRequest(new ClientMachineInformation());
                    LicenseResponse getLicenseResponse = service.GetLicense(getLicenseRequest);

                    if (getLicenseResponse == null)
                    {
                        // With no license response, the cache, the user's license type and
                        // VersionStateChanged are all left untouched.
                        return response;
                    }
                    
                    foreach (ClientLicense license in getLicenseResponse.Result)
                    {
                        CachedLicenseManager.UpdateLicense(license);
                    }

                    UserCredentials currentUser = UserPreferencesManager.GetUser(username);
                    ClientLicense userLicense = CachedLicenseManager.GetUserLicense(username);
                    currentUser.LicenseType = userLicense.LicenseType;

                    OnVersionStateChanged();
                }
                catch (FaultException<GeneralFault>)
                {
                }
                catch (TimeoutException)
                {
                }
                catch (CommunicationException)
                {
                }
                catch (ServiceNotFoundException)
                {}
                
                return response;
            }
            else
            {
                // A locally rejected key reaches the caller as a typed fault, with no service call
                // made.
                InvalidKeyFault fault = new InvalidKeyFault();
                fault.ResourceKey = "InvalidKeyFault";
                fault.Message = "Invalid Key";
                fault.ExceptionMessage = string.Empty;
                fault.ExceptionTypeName = string.Empty;
                throw new FaultException<InvalidKeyFault>(fault);
            }
        }

        /// <summary>
        /// Raised with a null sender once cached licenses and the user's license type have been
        /// refreshed after an upgrade.
        /// </summary>
        private static void OnVersionStateChanged()
        {
            if (VersionStateChanged != null)
            {
                VersionStateChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// key must not be null, since Trim is called on it. A blank key and a key of invalid
        /// format both return false, and only the validator's answer can make it true.
        /// </summary>
        public static bool ValidateKey(string key)
        {
            // must make sure it's not empty or else will kick off the notify
            // user check on the server, which gives people who don't enter a key a trial license,
            // even if they already have a valid paid license.
            if (key.Trim() == string.Empty)
            {
                return false;
            }

            bool valid = false;
            KeyValid.KeyValidate keyValidator;

            try
            {
                keyValidator = new KeyValid.KeyValidate();
                valid = keyValidator.Validate(key);
            }
            catch (KeyValid.InvalidKeyFormatException)
            {
                // Do nothing
            }

            return valid;
        }

        #region Event Dispatchers
        /// <summary>
        /// Raised by OnVersionStateChanged after a successful license refresh in Upgrade.
        /// </summary>
        public static event EventHandler VersionStateChanged;
        #endregion
    }
}
