namespace Belnotro.AppCloud.Groups.Proxy
{
    // Written from their user: GroupManagerServiceClient raises its *Completed events with these,
    // built from the async call's results (result list, then validation warnings).
    public class AddUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// The values the async call returned, in the order the operation produced them.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The base class keeps exception, cancelled and userState. userState is the token the
        /// caller passed to the async call, so a handler can tell which call completed.
        /// </summary>
        public AddUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            // This keeps the caller's array itself, not a copy.
            this.results = results;
        }
    }

    /// <summary>
    /// This and the classes below share the layout of AddUsersCompletedEventArgs, one class per
    /// asynchronous call of GroupManagerServiceClient.
    /// </summary>
    public class CreateGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public CreateGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public class GetUserGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetUserGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public class RemoveGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public RemoveGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public class RemoveUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public RemoveUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public class UpdateGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public UpdateGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }
}
