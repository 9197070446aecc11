/*
 * Event argument types that each carry one string: the rewards, the load error or an interaction
 * message.
 */
using System;

namespace InMobiAds.Api
{
    public class AdRewardActionCompletedEventArgs : EventArgs
    {
        public String Rewards { get; set; }
    }

    public class AdLoadFailedEventArgs : EventArgs
    {
        public String Error { get; set; }
    }

    public class AdInteractionEventArgs : EventArgs
    {
        public String Message { get; set; }
    }
}
