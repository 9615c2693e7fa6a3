using System;
using DevComponents.AdvTree;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>An attachment row of the attachment grid: the base of its row events and single-attachment requests.</summary>
    public class AdvTreeGridSingleAttachmentEventArgs : EventArgs
    {
        public Attachment Attachment;
        public Node CurrentNode;
        public int RowIndex;

        public AdvTreeGridSingleAttachmentEventArgs(Attachment attachment)
        {
            Attachment = attachment;
        }
    }

    public class SingleClickAttachmentGridRowEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public SingleClickAttachmentGridRowEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    public class DoubleClickAttachmentGridRowEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public DoubleClickAttachmentGridRowEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    public class RequestOpenAttachmentEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public RequestOpenAttachmentEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    /// <summary>Raised before an attachment row is added; Cancel keeps it out.</summary>
    public class LoadingAttachmentEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public bool Cancel;

        public LoadingAttachmentEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    /// <summary>Show the attachments from the sender of this attachment's mail.</summary>
    public class RequestSearchAttachmentWithAddressEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public RequestSearchAttachmentWithAddressEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    /// <summary>Show the attachments from the sender's organization (domain).</summary>
    public class RequestSearchAttachmentWithOrganizationEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public RequestSearchAttachmentWithOrganizationEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    /// <summary>Show the attachments sent to the sender of this attachment's mail.</summary>
    public class RequestSearchToAttachmentWithAddressEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public RequestSearchToAttachmentWithAddressEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    /// <summary>Show the attachments sent to the sender's organization (domain).</summary>
    public class RequestSearchToAttachmentWithOrganizationEventArgs : AdvTreeGridSingleAttachmentEventArgs
    {
        public RequestSearchToAttachmentWithOrganizationEventArgs(Attachment attachment) : base(attachment)
        {
        }
    }

    public class AdvTreeGridAttachmentCollectionEventArgs : EventArgs
    {
        public AttachmentCollection Attachments;

        public AdvTreeGridAttachmentCollectionEventArgs(AttachmentCollection attachments)
        {
            Attachments = attachments;
        }
    }

    public class RequestSaveAsAttachmentEventArgs : AdvTreeGridAttachmentCollectionEventArgs
    {
        public RequestSaveAsAttachmentEventArgs(AttachmentCollection attachments) : base(attachments)
        {
        }
    }

    public class RequestForwardAttachmentEventArgs : AdvTreeGridAttachmentCollectionEventArgs
    {
        public RequestForwardAttachmentEventArgs(AttachmentCollection attachments) : base(attachments)
        {
        }
    }

    /// <summary>Open the mail that holds the attachment.</summary>
    public class RequestOpenEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        public RequestOpenEmailEventArgs(string entryID, string storeID) : base(entryID, storeID)
        {
        }
    }
}
