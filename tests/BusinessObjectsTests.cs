/*
 * Tests field merging into RTF templates, field-picker lists, recipient and address formatting,
 * the distribution and attachment view models, entity cloning and change notification, row-to-bag
 * column mappings, and the derived properties on job, subject and user bags. A Moq IDataProvider
 * is registered in the ServiceLocator before each test. Each test then sets up only the provider
 * calls its code path makes, such as subject fields, distributions, attachments, counters or
 * lazily loaded subjects, and checks either the values those calls feed back or the calls the view
 * models pass through. Mapping tests reset BagBase with Initialize before adding their own column
 * mappings, because the mappings are shared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Fennorio.CommonComponents.CommonDomain;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Moq;
using Xunit;

// The ServiceLocator and the bag mappings are process-wide, as in the product.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>Part 003's field merge, business objects and view models (jobs D14, D15, D25 to D32).</summary>
    public class BusinessObjectsTests
    {
        /// <summary>
        /// Provider calls with no matching setup return the default value, which is how an unset
        /// field such as Taille merges as empty.
        /// </summary>
        private readonly Mock<IDataProvider> provider = new Mock<IDataProvider>();

        /// <summary>
        /// xUnit constructs the class once per test, so every test registers its own fresh mock
        /// before it runs.
        /// </summary>
        public BusinessObjectsTests()
        {
            // The product's data layer hands in its IDataProvider.
            provider.Setup(p => p.ServiceInterface).Returns(typeof(IDataProvider));
            ServiceLocator.Register(provider.Object);
        }

        private static JobBag Job()
        {
            // Job key "7" and subject key "3" are what the provider setups below expect in numeric
            // form, such as GetJobAttachments(7) and GetSubjectCounters(3). The subject name is
            // stored as "last, first".
            return new JobBag { Key = "7", Subject = new SubjectBag { Key = "3", SubjectName = "Smith, John", Sex = "m" } };
        }

        [Fact]
        public void D14_FieldTagsMergeIntoPlainText()
        {
            JobBag job = Job();
            // Fields of class O are resolved through the provider with the field's name.
            provider.Setup(p => p.GetSubjectField(job.Subject, null, "Poids")).Returns("80 kg");

            // Each tag pairs a display name with a binding after the \'a7 escape: {S:LastName}
            // reads the subject's last name, and the sex code "m" is rendered as "Male". The RTF
            // control words are stripped from the result.
            Assert.Equal("Pt Smith sex Male", FieldHelper.FormatTextWithFields(@"{\rtf1 Pt <!NAME\'a7\{S:LastName\}!> sex <!SX\'a7\{S:Sex\}!>}", job));
            // The "Vitals.Poids" item is converted to a tag, parsed into field data and evaluated
            // against the job, ending in the provider setup above.
            Assert.Equal("80 kg", FieldHelper.GetFieldValue(FieldHelper.GetFieldData(FieldHelper.ConvertToMetatag("Poids", FieldHelper.ConvertOtherFieldItem("Vitals.Poids"))), job));
            // Markers in any case, a marked field with no value, a counter past the list, and a
            // date counter tag as ConvertToMetatag writes it.
            Assert.Equal("Nom SMITH / John.", FieldHelper.FormatTextWithFields(@"{\rtf1\ansi Nom <![u:]NOM\'a7\{S:LastName\}!> / <!PRENOM\'a7\{S:FirstName\}!>.}", job));
            // The Taille field has no value, so it merges as empty and leaves the two spaces
            // around it. The value 80 kg is upper-cased by its marker.
            Assert.Equal("Taille  / poids 80 KG / Smith.", FieldHelper.FormatTextWithFields(@"{\rtf1\ansi Taille <![U:]T\'a7\{O:Taille\}!> / poids <![U:]P\'a7\{O:Poids\}!> / <!NOM\'a7\{S:LastName\}!>.}", job));
            job.Subject.Counters = new List<AuthorSubjectCounterBag> { new AuthorSubjectCounterBag { StartDate = DateTime.Today.AddDays(-5) } };
            // {C:0} gives the days since the first counter's start date, here 5. {C:1} points past
            // the one-item list and gives "X".
            Assert.Equal("Jours 5 / X / Smith.", FieldHelper.FormatTextWithFields(@"{\rtf1\ansi Jours <!J1\'a7\{C:0\}!> / <!J2\'a7\{C:1\}!> / <!NOM\'a7\{S:LastName\}!>.}", job));
            job.Subject.AdmissionDateAndTime = DateTime.Today.AddDays(-3);
            // A date property converted with {C:11} yields the days since that date: admitted 3
            // days ago gives "3".
            Assert.Equal("3", FieldHelper.GetFieldValue(FieldHelper.GetFieldData(FieldHelper.ConvertToMetatag("AdmissionDateAndTime", "{C:11}")), job));

            string rtf = FieldHelper.RemoveFieldProtectedBackgroundColor(@"{\rtf1 Pt <!NAME\'a7\{S:LastName\}!>}");
            Assert.Contains("NAME", rtf);
            // The autotext property gives the same result as the helper, and the field tag text
            // survives the change.
            Assert.Equal(rtf, new AutotextBag { Text = @"{\rtf1 Pt <!NAME\'a7\{S:LastName\}!>}" }.ProtectedBackgroundFreeRTF);
        }

        [Fact]
        public void FieldMergeGoesPastTagsItCannotParse()
        {
            string text = null;
            // The merge runs on a worker so that a merge that does not finish fails the test after
            // ten seconds instead of blocking the run.
            System.Threading.Tasks.Task merge = System.Threading.Tasks.Task.Run(() =>
                text = FieldHelper.FormatTextWithFields(@"{\rtf1 <!1!> and <!NAME\'a7\{S:LastName\}!>}", Job()));

            Assert.True(merge.Wait(TimeSpan.FromSeconds(10)));
            // A tag without a binding is left as written, and the tag after it is still merged.
            Assert.Equal("<!1!> and Smith", text);
        }

        [Fact]
        public void D15_FieldPickerLists()
        {
            List<FieldDefinitionBag> fields = new List<FieldDefinitionBag>
            {
                new FieldDefinitionBag { Key = "9", FieldPrompt = "Subject ID", DatabaseFieldName = "cSubjectID" },
                new FieldDefinitionBag { Key = "8", FieldPrompt = "Name", DatabaseFieldName = "cName", DemographicField = "AttendingDoctorName" },
                new FieldDefinitionBag { Key = "99999", FieldPrompt = "Unknown" }
            };
            List<FieldDefinitionBag> shown = FieldHelper.FilterFieldsToDisplay(fields);
            // The entry with an unknown key and no column is dropped, and the rest are sorted by
            // prompt.
            Assert.Equal(new[] { "Name", "Subject ID" }, shown.Select(f => f.FieldPrompt));
            // A demographic field marks its column with the author tag, giving "cName:ATD". Tag
            // carries the property the field reads.
            Assert.Equal("cName:ATD", shown[0].DatabaseFieldName);
            Assert.Equal("SubjectName", ((System.Reflection.PropertyInfo)shown[0].Tag).Name);

            DataTable columns = new DataTable();
            foreach (string column in new[] { "pkFieldDefID", "cCaption", "cTablename", "cColumnName" }) columns.Columns.Add(column);
            columns.Rows.Add("1", "Weight", "Vitals", "Weight");
            columns.Rows.Add("2", "Name", "Demographic", "Name");
            List<FieldDefinitionBag> location = FieldHelper.GetLocationFieldsToDisplay(columns);
            // The lambda prints a separator row as "-", a group header row as its prompt and any
            // other row as its field name. Groups come out in alphabetical order under upper-cased
            // table names. Demographic columns keep their bare names while other tables' columns
            // are qualified, as in "Vitals.Weight".
            Assert.Equal(new[] { "DEMOGRAPHIC", "-", "Name", "-", "VITALS", "-", "Vitals.Weight" }, location.Select(f => f.FieldPrompt == FieldHelper.Constants.GroupSeparator ? "-" : f.FieldName == FieldHelper.Constants.GroupSeparator ? f.FieldPrompt : f.FieldName));

            FieldDefinitionBag doctor = new FieldDefinitionBag { DemographicField = "AttendingDoctorName", IsNameField = true, DatabaseTableName = "Author" };
            Assert.Equal(":ATD", FieldHelper.GetAuthorTag(doctor));
            // Every one of the eight section options carries the doctor's author tag.
            List<FieldDefinitionBag> options = FieldHelper.GetFieldOptions(doctor, FieldHelper.FieldDefinitionDialogMode.Sections);
            Assert.Equal(8, options.Count);
            Assert.All(options, o => Assert.EndsWith(":ATD", o.DatabaseFieldName));
        }

        [Fact]
        public void D25_AddressesAndRecipientDisplayStrings()
        {
            RecipientAddress office = new RecipientAddress { AddressType = JobDistributionBag.AddressType.Office, Address = "1 Main St", City = "Springfield", State = "QC", Zip = "H0H" };
            // Each <!...!> token in the format is replaced with the matching address part.
            Assert.Equal("1 Main St, Springfield QC H0H", AddressFormatter.FormatAddress(office, "<!Address!>, <!City!> <!State/Prov.!> <!Zip code!>"));
            // With no format, the result is the street and postal code.
            Assert.Equal("1 Main St H0H", AddressFormatter.FormatAddress(office, null));
            // An empty address gives an empty string, not the format's literal separators.
            Assert.Equal(string.Empty, AddressFormatter.FormatAddress(new RecipientAddress(), "<!Address!>, <!City!>"));

            RecipientViewModel recipient = new RecipientViewModel(new Recipient { DisplayName = "Dr Lee", Specialty = "ENT", Addresses = { office } }, "<!City!>\r\n<!Zip code!>");
            Assert.Equal("Dr Lee - ENT", recipient.DisplayNameWithSpecialty);
            // The details suffix comes from the office address's street and city, not from the
            // recipient's format.
            Assert.Equal("Dr Lee - ENT <1 Main St, Springfield>", recipient.DisplayNameWithDetails);
            RecipientAddress twoLines = new RecipientAddress { AddressType = JobDistributionBag.AddressType.Office, Address = "100 boul. René-Lévesque\r\nSuite 4" };
            // Line breaks inside a street address become ", " in the single-line details.
            Assert.Equal("Dre Nadia Roy <100 boul. René-Lévesque, Suite 4>", new RecipientViewModel(new Recipient { DisplayName = "Dre Nadia Roy", Addresses = { twoLines } }, null).DisplayNameWithDetails);
            // The two-line format is flattened to one line. Replace tolerates the line break
            // turning into two spaces.
            Assert.Equal("Springfield H0H", recipient.FormattedOfficeAddressSingleLine.Replace("  ", " "));
            Assert.Equal("H0H", recipient.OfficeAddressZipCode);
            Assert.Equal("Springfield", recipient.OfficeAddressCity);
        }

        private DistributionViewModel Distribution(JobBag job, params JobDistributionBag[] distributions)
        {
            // The recipients are listed out of key order so the tests can check that the available
            // list is sorted.
            List<Recipient> recipients = new[] { "C", "A", "B" }.Select(n => new Recipient { pkAuthor = n, Name = n, DisplayName = n }).ToList();
            List<Facility> facilities = new List<Facility>();
            provider.Setup(p => p.GetJobDistribution(job.Key, false, null)).Returns(distributions.ToList());
            // Moq captures the current values of out variables at setup time, so this call hands
            // back these two lists.
            provider.Setup(p => p.GetDefaultDistributionData(out recipients, out facilities));
            provider.Setup(p => p.GetFacilityAddressFormat(job.FacilityKey)).Returns("<!Address!>");
            return new DistributionViewModel(job);
        }

        [Fact]
        public void D26_DistributionListsStayComplementary()
        {
            JobBag job = Job();
            JobDistributionBag b = new JobDistributionBag { AuthorKey = "B", Recipient = "B" };
            DistributionViewModel model = Distribution(job, b);

            // Available recipients are all recipients minus those already on the job, sorted by
            // key. Loading the existing distribution also attached two addresses to it.
            Assert.Equal(new[] { "A", "C" }, model.AvailableRecipients.Select(r => r.pkAuthor));
            Assert.Equal(2, b.Addresses.Count);

            // Deleting marks the entry Deleted rather than removing it, and its recipient becomes
            // available again.
            model.DeleteDistribution(b);
            Assert.Equal(JobDistributionBag.DistributionStatus.Deleted, b.ItemState);
            Assert.Equal(new[] { "A", "B", "C" }, model.AvailableRecipients.Select(r => r.pkAuthor));

            JobDistributionBag a = new JobDistributionBag { AuthorKey = "A", Recipient = "A", ItemState = JobDistributionBag.DistributionStatus.Added };
            // Adding to the collection directly also takes the recipient out of the available
            // list.
            model.JobDistributionCollection.Add(a);
            Assert.Equal(new[] { "B", "C" }, model.AvailableRecipients.Select(r => r.pkAuthor));

            List<JobDistributionBag> sent = null;
            provider.Setup(p => p.UpdateJobDistribution(job.Key, It.IsAny<List<JobDistributionBag>>()))
                .Callback<string, List<JobDistributionBag>>((key, list) => sent = list.ToList())
                .Returns(new List<JobDistributionBag> { new JobDistributionBag { Guid = a.Guid, Key = "55" } });
            // Both the deleted and the added entries are sent, in collection order. The returned
            // item is matched by Guid to copy its new Key onto the added entry, and the job keeps
            // only the entries that were not deleted.
            model.UpdateJobDistribution();
            Assert.Equal(new[] { b, a }, sent);
            Assert.Equal("55", a.Key);
            Assert.Equal(new[] { a }, job.Distributions);
        }

        [Fact]
        public void D26_NewAuthorsAndTheirAddresses()
        {
            JobBag job = Job();
            DistributionViewModel model = Distribution(job);
            JobDistributionBag author = new JobDistributionBag { Recipient = "Doe, Jane", PrintCopy = true, Addresses = new List<RecipientAddress> { new RecipientAddress { AddressType = JobDistributionBag.AddressType.Office, Address = "2 Elm" } } };
            provider.Setup(p => p.AddAuthor(author)).Returns(42);

            // The provider's new id is returned and also stored on the bag as a string.
            Assert.Equal(42, model.SaveNewAuthor(author));
            Assert.Equal("42", author.AuthorKey);

            author.Addresses[0].Address = "3 Oak";
            model.UpdateUserAddress(author);
            provider.Verify(p => p.UpdateUserAddress(author));
            author.FaxCopy = true;
            model.UpdateAuthor(author);
            provider.Verify(p => p.UpdateAuthor(author));

            model.JobDistributionCollection.Add(author);
            // Once the author leaves the distribution it becomes an available recipient that
            // reflects the later address and fax edits.
            model.JobDistributionCollection.Remove(author);
            RecipientViewModel saved = model.AvailableRecipients.Single(r => r.pkAuthor == "42");
            Assert.Equal("3 Oak", saved.Recipient.Addresses.Single().Address);
            Assert.True(saved.Recipient.FaxCopy);
        }

        [Fact]
        public void D27_AttachmentsFollowTheTessiRules()
        {
            JobBag job = Job();
            provider.Setup(p => p.GetJobAttachments(7)).Returns(new List<JobAttachmentBag>());
            AttachmentsViewModel model = new AttachmentsViewModel(job) { TESSIExport = true };
            int changes = 0;
            model.AttachmentsCollectionChanged += (s, e) => changes++;

            // In export mode a file is renamed "PJ_<n>_<name>", with its folder dropped.
            JobAttachmentBag scan = new JobAttachmentBag { Filename = Path.Combine("x", "scan.pdf"), Filesize = 100 };
            Assert.True(model.AddAttachment(scan));
            Assert.Equal("PJ_1_scan.pdf", scan.Filename);
            // The 1300-byte file is refused while the 100-byte ones are accepted.
            Assert.False(model.AddAttachment(new JobAttachmentBag { Filename = "big.pdf", Filesize = 1300 }));
            Assert.True(model.AddAttachment(new JobAttachmentBag { Filename = "b_c.pdf", Filesize = 100 }));
            // After two accepted files, a third is refused even at 1 byte.
            Assert.False(model.AddAttachment(new JobAttachmentBag { Filename = "third.pdf", Filesize = 1 }));

            model.RemoveAttachment(scan);
            // Removing the first attachment renumbers the one that remains, even though its own
            // name contains an underscore.
            Assert.Equal("PJ_1_b_c.pdf", model.Attachments.Single().Filename);
            // Three changes: two accepted adds and one remove. Refused adds raise no event.
            Assert.Equal(3, changes);

            model.TESSIExport = false;
            // With export off, a name containing a NUL character is refused and nothing changes.
            Assert.False(model.AddAttachment(new JobAttachmentBag { Filename = "bad\0name.pdf" }));
            Assert.Single(model.Attachments);
            Assert.Equal(3, changes);
        }

        private class Note : BaseEntity
        {
            public string Text { get; set; }
        }

        [Fact]
        public void D28_EntitiesAndViewModelsForBinding()
        {
            Note note = new Note { Text = "a", State = EntityStateEnum.Modified };
            // A clone equals its source and hashes the same, so the set holds one item. Passing
            // false resets the clone's state to Unchanged, and passing true keeps Modified.
            Note copy = note.Clone<Note>(false);
            Assert.Equal(note, copy);
            Assert.Equal(EntityStateEnum.Unchanged, copy.State);
            Assert.Equal(EntityStateEnum.Modified, note.Clone<Note>(true).State);
            Assert.NotEqual(note, new Note());
            Assert.Single(new HashSet<Note> { note, copy });

            BaseEntityViewModel<Note> model = new BaseEntityViewModel<Note>(null);
            // A view model created without an entity starts in the Added state.
            Assert.Equal(EntityStateEnum.Added, model.EntityState);
            List<string> changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            model.WrappedEntity = note;
            // Replacing the wrapped entity raises a single PropertyChanged with an empty name,
            // which data binding reads as all properties changed.
            Assert.Equal(new[] { string.Empty }, changed);
            Assert.Equal(note.Key, model.EntityKey);

            SubjectBagViewModel subject = new SubjectBagViewModel(new SubjectBag { SubjectName = "Lee, Ann", DateOfBirth = new DateTime(1980, 6, 10) });
            // The "last, first" name is split into its two parts, and the birth date is shown in
            // the current culture's short date format.
            Assert.Equal("Ann", subject.FirstName);
            Assert.Equal("Lee", subject.LastName);
            Assert.Equal(new DateTime(1980, 6, 10).ToShortDateString(), subject.DateOfBirthString);
        }

        [Fact]
        public void D29_RowsBecomeBagsThroughTheMappings()
        {
            // Clears the shared mappings so earlier tests cannot affect this one.
            BagBase.Initialize();
            BagBase.AddColumnMapping("cSubjectName", "SubjectName", typeof(SubjectBag));
            BagBase.AddColumnMapping("JobBag", "cStatus", "Status");
            // A second column mapped to a property that already has a column is not kept: the
            // reverse lookup still gives the first column, and the second column maps to an empty
            // string.
            BagBase.AddColumnMapping("cOther", "SubjectName", typeof(SubjectBag));

            DataTable table = new DataTable();
            table.Columns.Add("cSubjectName");
            table.Columns.Add("cRoom");
            table.Rows.Add("Smith, John", "12");
            SubjectBag subject = SubjectBag.GetSubject(table.Rows[0]);
            Assert.Equal("Smith, John", subject.SubjectName);
            // A column with no mapping is kept by name in OtherInformation.
            Assert.Equal("12", subject.OtherInformation["cRoom"]);
            Assert.Equal("cSubjectName", BagBase.ReverseLookup("SubjectName", typeof(SubjectBag)));
            Assert.Equal(string.Empty, BagBase.GetColumnMapping("cOther", typeof(SubjectBag)));

            DataTable jobs = new DataTable();
            jobs.Columns.Add("cStatus");
            jobs.Rows.Add("D");
            // The stored status code "D" is converted to the Dictating status.
            Assert.Equal(JobBag.Statuses.Dictating, BagBase.GetBags<JobBag>(jobs).Single().Status);

            byte[] saved = BagBase.SerializeMappings();
            BagBase.Initialize();
            Assert.False(BagBase.MappingsLoaded);
            // The serialized mappings survive a reset: after Initialize nothing is loaded, and
            // after deserializing the mapping is back.
            BagBase.DeserializeMappings(saved);
            Assert.Equal("Status", BagBase.GetColumnMapping("cStatus", typeof(JobBag)));

            JobBag copy = new JobBag();
            // Copy takes the values from the other bag, including Key.
            copy.Copy(new JobBag { Key = "9", SubjectName = "X" });
            Assert.Equal("9", copy.Key);
        }

        [Fact]
        public void MappingNullableColumnsAndUnmappedTypes()
        {
            BagBase.Initialize();
            BagBase.AddColumnMapping("nSource", "SourceColumn", typeof(SectionTableColumnBag));
            DataTable table = new DataTable();
            table.Columns.Add("nSource", typeof(int));
            table.Rows.Add(4);
            // An integer column fills the mapped property through its nullable type.
            Assert.Equal(4, BagBase.GetBag<SectionTableColumnBag>(table.Rows[0]).SourceColumn);

            List<LocationBag> unmapped = BagBase.GetBags<LocationBag>(table);
            // A bag type with no mappings puts every column into OtherInformation, with the value
            // stored as a string.
            Assert.Equal("4", unmapped.Single().OtherInformation["nSource"]);
        }

        [Fact]
        public void D30_JobBagLogic()
        {
            // Edition is required only for a Dictating job whose previous status was Unclear.
            Assert.True(new JobBag { Status = JobBag.Statuses.Dictating, PreviousStatus = JobBag.Statuses.Unclear }.RequiresEdition);
            Assert.False(new JobBag { Status = JobBag.Statuses.Dictating }.RequiresEdition);
            Assert.True(new JobBag { PreviousStatus = JobBag.Statuses.Hold }.IsPendingJob());
            Assert.Equal("John", new JobBag { SubjectName = "Smith, John" }.FirstName);
            Assert.Equal("Smith", new JobBag { SubjectName = "Smith, John" }.LastName);
            // Having a findings key is enough to make a job a priority.
            Assert.True(new JobBag { FindingsKey = "1" }.IsPriority);
            Assert.Equal("att", new JobBag { AttendingID = "att" }.CosignerToSelect);
            // The password bytes are the UTF-8 encoding, two bytes for the accented letter.
            Assert.Equal(Encoding.UTF8.GetBytes("é"), new JobBag { PasswordForOpen = "é" }.PasswordForOpenBytes);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            // Captions follow the current culture, so the French culture gives the French caption.
            Assert.Equal("Priorité", JobBag.GetCaption("IsPriority"));
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            SubjectBag subject = new SubjectBag { SubjectName = "Lee, Ann" };
            provider.Setup(p => p.GetFullJobSubjectBag("5", "S1", null, false, null)).Returns(subject);
            provider.Setup(p => p.GetMostRecentAddendum(5)).Returns(6);
            JobBag job = new JobBag { Key = "5", SubjectID = "S1" };
            // The subject is loaded lazily through the provider using the job key and subject ID.
            Assert.Same(subject, job.Subject);
            Assert.Equal("6", job.MostRecentAddendumKey);
            // The latest addendum key 6 differs from the job's own key 5, so a more recent
            // addendum exists.
            Assert.True(job.MoreRecentAddendumExists);
        }

        [Fact]
        public void D31_SubjectBagLogic()
        {
            // The fkUnit column is hidden and cRoom is shown.
            Assert.False(SubjectBag.ShouldColumnBeShown("fkUnit"));
            Assert.True(SubjectBag.ShouldColumnBeShown("cRoom"));
            Assert.Equal(43, new SubjectBag { Age = "43" }.GetSubjectAge());
            // A subject with no age and no birth date reports -1.
            Assert.Equal(-1, new SubjectBag().GetSubjectAge());
            Assert.Equal("S1_Main", new SubjectBag { SubjectID = "S1", Facility = "Main" }.GetFolderViewName());
            // One day and two hours between admission and discharge renders as "1 2 0".
            Assert.Equal("1 2 0", new SubjectBag { AdmissionDateAndTime = new DateTime(2024, 1, 1, 8, 0, 0), DischargeDateAndTime = new DateTime(2024, 1, 2, 10, 0, 0) }.VisitDuration.ToString());

            List<AuthorSubjectCounterBag> counters = new List<AuthorSubjectCounterBag> { new AuthorSubjectCounterBag { StartDate = DateTime.Today.AddDays(-3) } };
            provider.Setup(p => p.GetSubjectCounters(3)).Returns(counters);
            JobBag job = Job();
            // Counters load lazily through the provider with the subject key "3" in numeric form.
            Assert.Same(counters, job.Subject.Counters);
            // Counter 0 started 3 days ago, so the DAYS field merges as "3".
            Assert.Equal("3", FieldHelper.GetFieldValue(new FieldData { ClassType = "C", PropertyName = "0", FieldName = "DAYS" }, job));

            SectionTableBag vitals = new SectionTableBag { Description = "Vitals" };
            DataSet data = new DataSet();
            data.Tables.Add("Vitals").Columns.Add("Weight");
            data.Tables["Vitals"].Rows.Add("80");
            provider.Setup(p => p.GetSubjectDashboardTableData(vitals, job.Subject)).Returns(data);
            // Table data is fetched through the provider and taken from the table named by the
            // section's Description.
            Assert.Equal("80", job.Subject.GetTableData(vitals).Rows[0][0]);

            provider.Setup(p => p.GetFullSubjectBag("3", null, false, null)).Returns(job.Subject);
            // An appointment loads its subject by SubjectKey.
            Assert.Same(job.Subject, new AppointmentBag { SubjectKey = "3" }.Subject);
        }

        [Fact]
        public void AgeCountsBirthdaysByMonthAndDay()
        {
            DateTime today = DateTime.Today;
            int year = today.Year - 1;
            while (DateTime.IsLeapYear(year) == DateTime.IsLeapYear(today.Year)) year--;
            // A February 29 birthday cannot be built in a non-leap year, so the date is moved back
            // a day.
            if (today.Month == 2 && today.Day == 29) today = today.AddDays(-1);

            Assert.Equal(today.Year - year, new SubjectBag { DateOfBirth = new DateTime(year, today.Month, today.Day) }.GetSubjectAge());
            // A birthday that falls tomorrow has not yet been reached, so the age is one year
            // less.
            Assert.Equal(today.Year - year - 1, new SubjectBag { DateOfBirth = new DateTime(year, today.Month, today.Day).AddDays(1) }.GetSubjectAge());
        }

        [Fact]
        public void D32_UserNamesAndLexicons()
        {
            UserBag user = new UserBag { Title = "Dr", FirstName = "Ann", LastName = "Lee" };
            // FullName joins title, first and last name; FormalName is "last, first".
            Assert.Equal("Dr Ann Lee", user.FullName);
            Assert.Equal("Lee, Ann", user.FormalName);

            user.Lexicons = new List<LexiconBag> { new LexiconBag { Path = "general" }, new LexiconBag { Path = "radiology", IsDefault = true } };
            Assert.Equal("radiology", user.DefaultLexicon.Path);
            // With no active path set, the active lexicon is the one flagged IsDefault.
            Assert.Equal("radiology", user.ActiveLexiconPath);
            user.ActiveLexiconPath = "general";
            // Setting the path selects the lexicon with that Path.
            Assert.Same(user.Lexicons[0], user.ActiveLexicon);
        }
    }
}
