/*
 * Event argument types that hand business objects to event handlers. One carries the subject of a
 * case being opened. The other two carry a job together with its subject, for job opened and job
 * closed notifications. Each stores its constructor arguments as given and exposes them only
 * through read-only properties, so handlers cannot swap them out.
 */
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
	public class OpenCaseEventArgs : EventArgs
	{
		private SubjectBag subject;
		public OpenCaseEventArgs(SubjectBag theSubject)
		{
			this.subject = theSubject;
		}

		public SubjectBag Subject
		{
			get
			{
				return this.subject;
			}
		}
	}
	public class JobClosedEventArgs : EventArgs
	{
		private JobBag job;
		private SubjectBag subject;
		public JobClosedEventArgs(JobBag theNewJob, SubjectBag theSubject)
		{
			job = theNewJob;
			subject = theSubject;
		}

		public JobBag Job
		{
			get
			{
				return job;
			}
		}

		public SubjectBag Subject
		{
			get
			{
				return subject;
			}
		}
	}

	public class JobOpenedEventArgs : EventArgs
	{
		private JobBag job;
		private SubjectBag subject;
		public JobOpenedEventArgs(JobBag theNewJob, SubjectBag theSubject)
		{
			job = theNewJob;
			subject = theSubject;
		}

		public JobBag Job
		{
			get
			{
				return job;
			}
		}

		public SubjectBag Subject
		{
			get
			{
				return subject;
			}
		}
	}
}
