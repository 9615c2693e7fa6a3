/*
 * Event arguments that carry one item identifier, set once in the constructor and only readable
 * afterward.
 */
using System;

        namespace EMEOLAddin
        {
            class CloseInspectorEventArg: EventArgs
            {
                private readonly string id;
                public CloseInspectorEventArg(string itemID)
                {
                 // The identifier is stored as given, without any check for null or empty.
                 id=itemID;
                }
                public string ID
                {
                    get { return id; }
                }
            }
        }
