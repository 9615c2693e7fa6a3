/*
 * Event argument types that hand a grid's rows and requests to its host. One base carries a
 * Participant. A row subclass adds the clicked Node and its row index, and three row types add
 * nothing, so only the type tells click, double-click and after-select apart. A loading type
 * carries fields that the handler sets, and the other types carry a participant collection, an
 * index or an entry ID. Every field is public and unchecked, and each constructor only stores its
 * arguments.
 */
using System;
using DevComponents.AdvTree;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>A request about one participant: the base of the participant grid's menu requests.</summary>
    public class AdvTreeGridSingleParticipantEventArgs : EventArgs
    {
        public Participant Participant;

        public AdvTreeGridSingleParticipantEventArgs(Participant participant)
        {
            Participant = participant;
        }
    }

    /// <summary>A participant row that was clicked, double-clicked or selected.</summary>
    public class ParticipantRowEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        /// <summary>
        /// The constructor leaves CurrentNode and RowIndex unset, so they stay null and 0 until the
        /// raiser fills them in with an object initializer.
        /// </summary>
        public Node CurrentNode;
        public int RowIndex;

        public ParticipantRowEventArgs(Participant participant) : base(participant)
        {
        }
    }

    /// <summary>
    /// Adds no members, so a handler tells this row action from the others only by the argument
    /// type.
    /// </summary>
    public class ClickParticipantEventArgs : ParticipantRowEventArgs
    {
        public ClickParticipantEventArgs(Participant participant) : base(participant)
        {
        }
    }

    public class DoubleClickParticipantEventArgs : ParticipantRowEventArgs
    {
        public DoubleClickParticipantEventArgs(Participant participant) : base(participant)
        {
        }
    }

    public class AfterParticipantEventArgs : ParticipantRowEventArgs
    {
        public AfterParticipantEventArgs(Participant participant) : base(participant)
        {
        }
    }

    /// <summary>Raised before a participant row is added: Cancel keeps it out; HasSynopsis and Aem tell whether it shows a synopsis.</summary>
    public class LoadingParticipantEventArgs : AdvTreeGridSingleParticipantEventArgs
    {
        /// <summary>
        /// All three start as false, null and false, so a handler that sets nothing lets the row in
        /// without a synopsis.
        /// </summary>
        public bool HasSynopsis;
        public AEM? Aem;
        public bool Cancel;

        public LoadingParticipantEventArgs(Participant participant) : base(participant)
        {
        }
    }

    public class LoadParticipantsEventArgs : EventArgs
    {
        public ParticipantCollection Participants;
        public AEMCollection AllAems;

        public LoadParticipantsEventArgs(ParticipantCollection participants, AEMCollection aems)
        {
            Participants = participants;
            AllAems = aems;
        }
    }

    public class ClickGotoAemEventArgs : EventArgs
    {
        public int AemIndex;

        public ClickGotoAemEventArgs(int aemIndex)
        {
            AemIndex = aemIndex;
        }
    }

    public class RequestLatesEmailInConversationEventArgs : EventArgs
    {
        public string EntryID;

        public RequestLatesEmailInConversationEventArgs(string entryID)
        {
            EntryID = entryID;
        }
    }

    public class RequestSendEmailEventArgs : EventArgs
    {
        public ParticipantCollection Participants;

        public RequestSendEmailEventArgs(ParticipantCollection participants)
        {
            Participants = participants;
        }
    }

    public class RequestAddBlacklistArgs : EventArgs
    {
        public ParticipantCollection Participants;

        public RequestAddBlacklistArgs(ParticipantCollection participants)
        {
            Participants = participants;
        }
    }

    /// <summary>
    /// Carries no data: raising the event is itself the whole request.
    /// </summary>
    public class RequestRemoveBlacklistArgs : EventArgs
    {
    }
}
