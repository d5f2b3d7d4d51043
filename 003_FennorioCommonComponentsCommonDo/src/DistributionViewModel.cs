using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Fennorio.CommonComponents.CommonDomain.Helpers;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Edits one job's distribution list. JobDistributionCollection holds the job's entries, and
    /// AvailableRecipients holds the default recipients not yet on the job.
    /// </summary>
    public class DistributionViewModel : BaseViewModel
    {
        #region Public Events

        public event EventHandler OnSelectDistributionForRemoval;

        #endregion

        #region Public Properties

        public ObservableCollection<JobDistributionBag> JobDistributionCollection { get; private set; }

        public ObservableCollection<RecipientViewModel> AvailableRecipients { get; private set; }

        public String AddressFormat { get; private set; }

        #endregion

        #region Private Data
        private JobBag job;
        private List<JobDistributionBag> distributionBagsToDelete = new List<JobDistributionBag>();
        private List<Recipient> allRecipients = new List<Recipient>();
        #endregion

        public DistributionViewModel(JobBag job)        
        {
            this.job = job;
            // Replaces the job's distributions with what the data provider returns. A null result
            // becomes an empty list, so later steps never see null.
            this.job.Distributions = GetJobDistribution(job.Key);

            List<Facility> facilityList;
            ServiceLocator.Get<IDataProvider>().GetDefaultDistributionData(out allRecipients, out facilityList);
            // The initial list is built in Name order. Recipients put back later are placed by
            // DisplayName instead.
            allRecipients = new List<Recipient>(allRecipients.OrderBy(r => r.Name));

            this.AddressFormat = ServiceLocator.Get<IDataProvider>().GetFacilityAddressFormat(job.FacilityKey);

            AvailableRecipients = new ObservableCollection<RecipientViewModel>();
            // Recipients already on the job, matched by author key, are left out. Entries with a
            // null AuthorKey exclude nobody.
            foreach (Recipient r in allRecipients.Where(r => !this.job.Distributions.Any(d => d.AuthorKey != null && d.AuthorKey == r.pkAuthor)))
            {                
                AvailableRecipients.Add(new RecipientViewModel(r, AddressFormat));
            }

            // Freshly loaded entries are marked Unchanged before the observable collection is
            // built from them.
            this.ResetItemState(this.job.Distributions);
            this.InitializeJobDistributionBagAddresses(this.job.Distributions);

            JobDistributionCollection = new ObservableCollection<JobDistributionBag>(this.job.Distributions);
            // The handler is attached after the collection is filled, so the initial items raise
            // no change events and AvailableRecipients is not changed twice.
            JobDistributionCollection.CollectionChanged += this.OnJobDistributionCollectionChanged;
        }

        #region Public Functions

        /// <summary>
        /// Current selected item changed, raise the appropriate event
        /// </summary>
        public void SelectedDistributionChanged()
        {
            if (OnSelectDistributionForRemoval != null)
            {
                OnSelectDistributionForRemoval(this, EventArgs.Empty);
            }
        }
        
        #endregion

        #region Private Functions

        /// <summary>
        /// Manages available recipients collection
        /// </summary>
        private void OnJobDistributionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // If an item is removed from the job distribution collection it needs to re-appear in the available recipient collection
            if (e.OldItems != null)
            {
                // A removed entry returns its recipient to AvailableRecipients, unless its key is
                // empty, the recipient is already listed, or no default recipient has that key.
                foreach (JobDistributionBag distributionBag in e.OldItems)
                {
                    if (!String.IsNullOrEmpty(distributionBag.AuthorKey) && !AvailableRecipients.Any(z => z.pkAuthor == distributionBag.AuthorKey))
                    {
                        Recipient newRecipient = allRecipients.FirstOrDefault(r => r.pkAuthor == distributionBag.AuthorKey);
                        if (newRecipient != null)
                        {
                            bool wasRecipientInserted = false;
                            RecipientViewModel recipientViewModel = new RecipientViewModel(newRecipient, AddressFormat);

                            // Find the sorted index
                            for (int i = 0; i < AvailableRecipients.Count; i++)
                            {
                                // CompareTo is culture-sensitive. The recipient goes before the
                                // first name that sorts after it, or at the end if none does.
                                if(AvailableRecipients[i].DisplayName.CompareTo(recipientViewModel.DisplayName) > 0)
                                {
                                    AvailableRecipients.Insert(i, recipientViewModel);
                                    wasRecipientInserted = true;

                                    break;          // Stop Searching
                                }
                            }

                            if(!wasRecipientInserted)
                            {
                                AvailableRecipients.Add(recipientViewModel);
                            }
                        }
                    }
                }
            }

            // If an item is added to the job distribution collection it needs to be removed from the available recipient collection
            if (e.NewItems != null)
            {
                // A newly added entry takes its recipient out of AvailableRecipients. Entries
                // without an author key, or whose recipient is not listed, change nothing.
                foreach (JobDistributionBag distributionBag in e.NewItems)
                {
                    if (!String.IsNullOrEmpty(distributionBag.AuthorKey))
                    {
                        RecipientViewModel recipientViewModel = AvailableRecipients.FirstOrDefault(r => r.pkAuthor == distributionBag.AuthorKey);
                        if (recipientViewModel != null)
                        {
                            AvailableRecipients.Remove(recipientViewModel);
                        }
                    }
                }
            }
        }

        /// <summary>
		/// Updates the distribution changes back in the data store
		/// </summary>
        public void UpdateJobDistribution()
        {
            // The provider receives one list holding both the entries removed through
            // DeleteDistribution and every current entry.
            distributionBagsToDelete.AddRange(JobDistributionCollection);

            List<JobDistributionBag> newDistributionBags =
            ServiceLocator.Get<IDataProvider>().UpdateJobDistribution(job.Key, distributionBagsToDelete);

            // The pending list is cleared only after the provider call returns. If that call
            // throws, the entries stay queued.
            distributionBagsToDelete.Clear();

            foreach (JobDistributionBag distributionBag in JobDistributionCollection)
            {
                // Entries are matched to the returned bags by Guid, and the keys assigned by the
                // provider are copied back. Unmatched entries keep their key.
                JobDistributionBag newDistributionBag = newDistributionBags.FirstOrDefault(j => j.Guid == distributionBag.Guid);
                if (newDistributionBag != null)
                {
                    distributionBag.Key = newDistributionBag.Key;
                }
            }

            // After saving, every entry counts as Unchanged, and the job's list becomes a new list
            // of the collection's items.
            ResetItemState(JobDistributionCollection);
           
            this.job.Distributions = JobDistributionCollection.ToList();
        }

        /// <summary>
        /// Moves the passed distribution bag to a delete collection
        /// </summary>
        /// <param name="distributionBag"></param>
        public void DeleteDistribution(JobDistributionBag distributionBag)
        {
            // Entries added in this session were never stored, so they are only dropped. Other
            // entries are queued for deletion and marked Deleted. Removing an entry also returns
            // its recipient to AvailableRecipients.
            if (distributionBag.ItemState != JobDistributionBag.DistributionStatus.Added)
            {
                distributionBagsToDelete.Add(distributionBag);
                distributionBag.ItemState = JobDistributionBag.DistributionStatus.Deleted;
            }

            JobDistributionCollection.Remove(distributionBag);
        }

        /// <summary>
        /// Helper method to retrieve the distribution work list for the job
        /// </summary>
        /// <param name="jobKey"></param>
        private List<JobDistributionBag> GetJobDistribution(String jobKey)
        {
            List<JobDistributionBag> jobDistribution =
            ServiceLocator.Get<IDataProvider>().GetJobDistribution(jobKey, false, null);

            // Callers get an empty list instead of null.
            return jobDistribution ?? new List<JobDistributionBag>();
        }

        /// <summary>
        /// Helper method to set the Item state flags on the job distribution bag
        /// </summary>
        /// <param name="collection"></param>
        private void ResetItemState(IEnumerable<JobDistributionBag> collection)
        {
            foreach (JobDistributionBag distributionBag in collection)
            {
                distributionBag.ItemState = JobDistributionBag.DistributionStatus.Unchanged;
            }
        }

        /// <summary>
        /// Helper method to set the collection type enumerator on the job distribution bag and finish initializing
        /// some of the job distribution bag values
        /// </summary>
        /// <param name="collection"></param>
        private void InitializeJobDistributionBagAddresses(IEnumerable<JobDistributionBag> collection)
        {
            foreach (JobDistributionBag jobDistributionBag in collection)
            {
                if (jobDistributionBag.Addresses == null)
                {
                    jobDistributionBag.Addresses = new List<RecipientAddress>();
                }

                // Entries with at least as many addresses as there are AddressType names are
                // skipped. Otherwise names are filled in and addresses are appended.
                if (jobDistributionBag.Addresses.Count < Enum.GetNames(typeof(JobDistributionBag.AddressType)).Length)
                {
                    Recipient recipient = allRecipients.FirstOrDefault(r => r.pkAuthor == jobDistributionBag.AuthorKey);

                    string firstName;
                    string lastName;

                    // Without a matching default recipient, the names come from splitting the
                    // Recipient text.
                    if (recipient == null)
                    {
                        FieldHelper.SplitPersonNames(jobDistributionBag.Recipient, out firstName, out lastName);

                        jobDistributionBag.FirstName = firstName;
                        jobDistributionBag.LastName = lastName;

                    }
                    else
                    {
                        jobDistributionBag.LastName = recipient.LastName;
                        jobDistributionBag.FirstName = recipient.FirstName;
                    }
                   
                    // One address is appended per AddressType value: a copy of the recipient's
                    // address of that type, or an empty one when there is none.
                    foreach(JobDistributionBag.AddressType addressType in Enum.GetValues(typeof(JobDistributionBag.AddressType)))
                    {
                        RecipientAddress recipientAddress = null;

                        if (recipient != null)
                        {
                            recipientAddress = recipient.Addresses != null 
                                ? recipient.Addresses.FirstOrDefault(a => a.AddressType == addressType) 
                                : null;
                        }

                        if (recipientAddress == null)
                        {
                            jobDistributionBag.Addresses.Add(new RecipientAddress 
                                { 
                                    FormattedAddress = string.Empty,
                                    AddressType = addressType
                                });
                        }
                        else
                        {
                            jobDistributionBag.Addresses.Add(recipientAddress.GetCopy());
                        }
                    }

                    AddressFormatter.FormatAddresses(jobDistributionBag, AddressFormat);

                    // Sync the xml address with the original address for easier resolution of the address.
                    RecipientAddress currentRecipientAddress = jobDistributionBag.Addresses.FirstOrDefault(a => a.AddressType == jobDistributionBag.CurrentAddressType);
                    // Entries with no address of CurrentAddressType keep their addresses as
                    // formatted.
                    if (currentRecipientAddress != null)
                    {
                        currentRecipientAddress.FormattedAddress = jobDistributionBag.Address;
                    }
                }
            }
        }

        /// <summary>
        /// Saves a new recipient to db.  If successful, sets the primary key on the recipient and adds it to the allRecipients list (private in DistributionViewModel)
        /// </summary>
        /// <param name="author"></param>
        /// <returns>New Author Primary Key</returns>
        public int SaveNewAuthor(JobDistributionBag author)
        {
            // The key from AddAuthor is stored as text on the bag. A Recipient built from the bag
            // is cached, so later lookups by AuthorKey find it.
            int newAuthorKey = ServiceLocator.Get<IDataProvider>().AddAuthor(author);
            author.AuthorKey = newAuthorKey.ToString();

            allRecipients.Add(new Recipient(author));

            return newAuthorKey;
        }

        /// <summary>
        /// Updates the recipient address info in the Author and RecipientAddress dbtables
        /// Updates the RecipientAddress info in the cached recipient in the allRecipients list (private in DistributionViewModel)
        /// </summary>
        /// <param name="author"></param>
        public void UpdateUserAddress(JobDistributionBag author)
        {
            // The store is written first. The cached recipient with the same key is then given the
            // address of CurrentAddressType, so the cache matches the store.
            ServiceLocator.Get<IDataProvider>().UpdateUserAddress(author);

            // Get user address info from the chosen distribution recipient
            RecipientAddress userAddress = author.Addresses.FirstOrDefault(a => a.AddressType.Equals(author.CurrentAddressType));

            // Update the user address info in the allRecipients list with the values from the chosen distribution recipient.
            // If it doesn't exist, create it.
            Recipient recipient = allRecipients.FirstOrDefault(r => r.pkAuthor == author.AuthorKey);

            RecipientAddress recipientAddress = recipient.Addresses.FirstOrDefault(a => a.AddressType.Equals(author.CurrentAddressType));
            if (recipientAddress == null)
            {
                recipient.Addresses.Add(userAddress.GetCopy());
            }
            else
            {
                // Copying field by field keeps the cached address object the one already held in
                // recipient.Addresses.
                recipientAddress.Address = userAddress.Address;
                recipientAddress.City = userAddress.City;
                recipientAddress.State = userAddress.State;
                recipientAddress.Country = userAddress.Country;
                recipientAddress.Zip = userAddress.Zip;
                recipientAddress.FormattedAddress = userAddress.FormattedAddress;
            }
        }

        /// <summary>
        /// Updates the author checkbox statuses in the Author and RecipientAddress dbtables
        /// Updates author checkbox statuses in the cached recipient in the allRecipients list (private in DistributionViewModel)
        /// </summary>
        /// <param name="author"></param>
        public void UpdateAuthor(JobDistributionBag author)
        {
            // The store is written first. The cached recipient with the same key then gets the
            // same copy flags, fax number and email.
            ServiceLocator.Get<IDataProvider>().UpdateAuthor(author);

            Recipient recipient = allRecipients.FirstOrDefault(r => r.pkAuthor == author.AuthorKey);
            recipient.PrintCopy = author.PrintCopy;
            recipient.FaxCopy = author.FaxCopy;
            recipient.Fax = author.Fax;
            recipient.EmailCopy = author.EmailCopy;
            recipient.Email = author.Email;
            recipient.MailCopy = author.MailCopy;
        }

        #endregion
    }
}
