/*
 * Wraps a SubjectBag for display, passing first and last name straight through and turning the
 * date of birth into a short date string; it keeps no other state.
 */
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;

namespace Fennorio.CommonComponents.CommonDomain
{
	public class SubjectBagViewModel : BaseViewModel
	{
		private SubjectBag wrappedSubject;

		public string FirstName
		{
			get { return this.wrappedSubject.FirstName; }
		}

		public string LastName
		{
			get { return this.wrappedSubject.LastName; }
		}

		public string DateOfBirthString
		{
			get { return this.wrappedSubject.DateOfBirth.ToShortDateString(); }
		}

		public SubjectBagViewModel(SubjectBag subject)
		{
			this.wrappedSubject = subject;
		}
	}
}
