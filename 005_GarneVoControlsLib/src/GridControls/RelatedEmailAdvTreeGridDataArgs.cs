/*
 * Argument classes for participant requests, each passing its one Participant to
 * AdvTreeGridSingleParticipantEventArgs. All except the profile request add no data of their own,
 * so the class itself identifies the action.
 */
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    public class RequestViewProfileEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        /// <summary>
        /// Public, mutable and not set by the constructor, so it starts as ViewProfileTypes.Add,
        /// the enum's zero member, unless other code assigns View.
        /// </summary>
        public ViewProfileTypes ViewParticipantType;

        public RequestViewProfileEventArgs(Participant participant)
            : base(participant)
        {
        }
    }

    /// <summary>
    /// There are four search forms, by address or domain, each plain or To. The bodies are
    /// identical, so each class exists to give its matching delegate a distinct parameter type.
    /// </summary>
    public class RequestSearchEmailsWithAddressEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestSearchEmailsWithAddressEventArgs(Participant participant)
            : base(participant)
        {
        }
    }
    public class RequestSearchEmailsWithDomainEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestSearchEmailsWithDomainEventArgs(Participant participant)
            : base(participant)
        {
        }
    }
    public class RequestSearchToEmailsWithAddressEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestSearchToEmailsWithAddressEventArgs(Participant participant)
            : base(participant)
        {
        }
    }
    public class RequestSearchToEmailsWithDomainEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestSearchToEmailsWithDomainEventArgs(Participant participant)
            : base(participant)
        {
        }
    }

    /// <summary>
    /// Delete follows the same address/domain pairing with identical bodies.
    /// </summary>
    public class RequestDeleteEmailsWithAddressEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
         public RequestDeleteEmailsWithAddressEventArgs(Participant participant)
            : base(participant)
        {
        }
    }
    public class RequestDeleteEmailsWithDomainEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
         public RequestDeleteEmailsWithDomainEventArgs(Participant participant)
            : base(participant)
        {
        }
    }

    /// <summary>
    /// Copy, like move below, uses the participant as its only data.
    /// </summary>
    public class RequestCopyEmailsWithAddressEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestCopyEmailsWithAddressEventArgs(Participant participant)
            : base(participant)
        {
        }
    }
    public class RequestCopyEmailsWithDomainEventArgs : AdvTreeGridSingleParticipantEventArgs
    {

        public RequestCopyEmailsWithDomainEventArgs(Participant participant)
            : base(participant)
        {
        }
    }

    public class RequestMoveEmailsWithAddressEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestMoveEmailsWithAddressEventArgs(Participant participant)
            : base(participant)
        {
        }
    }
    public class RequestMoveEmailsWithDomainEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        public RequestMoveEmailsWithDomainEventArgs(Participant participant)
            : base(participant)
        {
        }
    }

}
