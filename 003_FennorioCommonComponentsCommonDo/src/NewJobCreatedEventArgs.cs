using System;

using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Contains new job event information.
    /// </summary>
    public class NewJobCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Job and Subject are set once in the constructor and exposed read-only. The constructor
        /// does not check them, so either may be null.
        /// </summary>
        private JobBag job;
        public JobBag Job { get { return job; } }

        private SubjectBag subject;
        public SubjectBag Subject { get { return subject; } }

        /// <summary>
        /// Creates an instance of the NewJobCreatedEventArgs class.
        /// </summary>
        /// <param name="theNewJob">Represents new job.</param>
        /// <param name="theSubject">Represents new subject.</param>
        public NewJobCreatedEventArgs(JobBag theNewJob, SubjectBag theSubject)
        {
            job = theNewJob;
            subject = theSubject;
        }
    }
}
