/*
 * A read-only display wrapper around a Recipient. The simple properties pass straight through to
 * the wrapped object, and the others build display text from it. Each address property looks for
 * the first office-type entry in the recipient's addresses. When there is none, it falls back to
 * an empty string or to the plain name. The address format given to the constructor is used only
 * by the formatted office address.
 */
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using System;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain
{
	public class RecipientViewModel
	{
		public string DisplayName
		{
			get { return this.wrappedRecipient.DisplayName; }
		}

		/// <summary>
		/// Adds the specialty after a dash only when it has non-whitespace text, so name "A" with
		/// specialty "B" gives "A - B"; otherwise the display name alone is returned.
		/// </summary>
		public string DisplayNameWithSpecialty
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(this.Specialty))
				{
					return string.Format("{0} - {1}", DisplayName, Specialty);
				}
				else
				{
					return DisplayName;
				}
			}
		}

		public string Title
		{
			get { return this.wrappedRecipient.Title; }
		}

		public string Name
		{
			get { return this.wrappedRecipient.Name; }
		}

		public string Id
		{
			get { return this.wrappedRecipient.Id; }
		}

		public string Specialty
		{
			get { return this.wrappedRecipient.Specialty; }
		}

		public string pkAuthor
		{
			get { return this.wrappedRecipient.pkAuthor; }
		}

		public Recipient Recipient
		{
			get { return this.wrappedRecipient; }
		}

		public string DisplayNameWithDetails
		{
			get
			{
				string result = DisplayNameWithSpecialty;

				// Only the first office-type address counts. With none, or with both street and
				// city blank, the result is just the name with specialty; a street "X" with a
				// blank city gives "Name - Spec <X>".
				var officeAddress = wrappedRecipient.Addresses.FirstOrDefault(a => a.AddressType == JobDistributionBag.AddressType.Office);

				if (officeAddress != null)
				{
					if (!string.IsNullOrWhiteSpace(officeAddress.Address) && !string.IsNullOrWhiteSpace(officeAddress.City))
					{
						result = DisplayNameWithSpecialty + " <" + officeAddress.Address + ", " + officeAddress.City + ">";
					}
					else if (!string.IsNullOrWhiteSpace(officeAddress.Address))
					{
						result = DisplayNameWithSpecialty + " <" + officeAddress.Address + ">";
					}
					else if (!string.IsNullOrWhiteSpace(officeAddress.City))
					{
						result = DisplayNameWithSpecialty + " <" + officeAddress.City + ">";
					}
				}

				// CRLF is replaced before lone CR and LF, so a Windows line break becomes one ", "
				// rather than two.
				result = result.Replace("\r\n", ", ").Replace("\r", ", ").Replace("\n", ", ");

				return result;
			}
		}

		public string FormattedOfficeAddress
		{
			get
			{
				var officeAddress = wrappedRecipient.Addresses.FirstOrDefault(a => a.AddressType == JobDistributionBag.AddressType.Office);

				if (officeAddress != null)
				{
					return AddressFormatter.FormatAddress(officeAddress, this.addressFormat);
				}
				else
				{
					return string.Empty;
				}
			}
		}
		 
		public string OfficeAddressZipCode
		{
			get
			{
				string result = string.Empty;

				var officeAddress = wrappedRecipient.Addresses.FirstOrDefault(a => a.AddressType == JobDistributionBag.AddressType.Office);

				if (officeAddress != null && !string.IsNullOrWhiteSpace(officeAddress.Zip))
				{
					result = officeAddress.Zip;
				}

				return result;
			}
		}

		public string OfficeAddressCity
		{
			get
			{
				string result = string.Empty;

				var officeAddress = wrappedRecipient.Addresses.FirstOrDefault(a => a.AddressType == JobDistributionBag.AddressType.Office);

				if (officeAddress != null && !string.IsNullOrWhiteSpace(officeAddress.City))
				{
					result = officeAddress.City;
				}

				return result;
			}
		}

		/// <summary>
		/// Each CR and each LF becomes a space, so a CRLF break turns into two spaces, unlike the
		/// ", " joining used for the details text.
		/// </summary>
		public string FormattedOfficeAddressSingleLine
		{
			get
			{
				return this.FormattedOfficeAddress.Replace('\r', ' ').Replace('\n', ' ');
			}
		}

		private string addressFormat;

		private Recipient wrappedRecipient;

		public RecipientViewModel(Recipient recipient, string addressFormat)
		{
			this.addressFormat = addressFormat;
			this.wrappedRecipient = recipient;
		}
	}
}
