/*
 * Immutable event data that carries a subject, an index and a count, each set once in a
 * constructor and exposed through read-only properties.
 */
using System;

namespace ReplyEmailsExcelAddin
{
    class SendEmailEventArgs:EventArgs
    {
        private readonly string subject;
        private readonly int index;
        private readonly int count;

        /// <summary>
        /// Sets only the count, so Subject stays null and Index stays zero for objects built this
        /// way.
        /// </summary>
        public SendEmailEventArgs(int currentCount)
        {
            this.count = currentCount;
        }

        public SendEmailEventArgs(string currentSubject, int currentIndex,int currentCount)
        {
            this.subject = currentSubject;
            this.index = currentIndex;
            this.count = currentCount;
        }
        

        public string Subject
        {
            get
            {
                return subject;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
        }
    }
}
