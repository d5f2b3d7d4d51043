/*
 * Holds the attachment list of one job, loads it on first use, and changes it through
 * AddAttachment and RemoveAttachment, which raise AttachmentsCollectionChanged after each change.
 * When TESSIExport is set, additions are checked against size and count limits and renamed to a
 * numbered "PJ_n_" form. Removals then renumber the attachments that followed, so the numbers stay
 * consecutive from 1. Otherwise a path given as the file name is cut down to the file name alone.
 */
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;

namespace Fennorio.CommonComponents.CommonDomain
{
    public class AttachmentsViewModel
    {
        /// <summary>
        /// These three limits apply only while TESSIExport is set, and are compared with Filesize
        /// values and the list count.
        /// </summary>
        private const long maxAttachmentSize = 1280;
        private const long maxAttachmentsTotalSize = 2048;
        private const long maxNumberOfAttachments = 2;

        public JobBag Job { get; set; }
        public List<JobAttachmentBag> Attachments
        {
            get
            {
                // The list is loaded from the data provider once, when the job has a key but no
                // list yet; Key must parse as an int. Later reads return the list cached on the
                // job.
                if (this.Job != null && this.Job.Attachments == null && this.Job.Key != null)
                    this.Job.Attachments = ServiceLocator.Get<IDataProvider>().GetJobAttachments(int.Parse(this.Job.Key));

                return this.Job.Attachments;
            }
        }
        public bool TESSIExport { get; set; }

        public AttachmentsViewModel(JobBag job)
        {
            this.Job = job;
        }

        public event NotifyCollectionChangedEventHandler AttachmentsCollectionChanged;

        public bool AddAttachment(JobAttachmentBag attachment)
        {
            if (attachment == null)
                return false;
            
            if (this.TESSIExport)
            {
                // Example: with one attachment of 1500 and a new one of 600, the count of 1
                // passes, but 1500 + 600 = 2100 exceeds 2048, so the add is refused. A third
                // attachment is refused by the count limit of 2 whatever its size.
                if (attachment.Filesize > maxAttachmentSize ||
                    this.Attachments.Count >= maxNumberOfAttachments ||
                    this.Attachments.Sum(a => a.Filesize) + attachment.Filesize > maxAttachmentsTotalSize)
                {
                    return false;
                }
            }

            try
            {
                if (this.TESSIExport)
                {
                    // The number is the position the new attachment will take. Example: with no
                    // attachments, "C:\docs\report.pdf" becomes "PJ_1_report" and then
                    // "PJ_1_report.pdf".
                    var newFileName = String.Format("PJ_{0}_{1}", this.Attachments.Count + 1, Path.GetFileNameWithoutExtension(attachment.Filename));
                    // The 250-character cap applies to the name before the extension is added
                    // back.
                    if (newFileName.Length > 250)
                        newFileName = newFileName.Substring(0, 250);

                    attachment.Filename = newFileName + Path.GetExtension(attachment.Filename);
                }
                else
                {
                    attachment.Filename = Path.GetFileName(attachment.Filename);
                }

                this.Attachments.Add(attachment);
            }
            catch (Exception ex)
            {
                // A failure while renaming or adding is logged and reported as false, and no event
                // is raised for it.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                return false;
            }
            
            // The event is raised outside the try, once the attachment is in the list.
            if (this.AttachmentsCollectionChanged != null)
            {
                this.AttachmentsCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, attachment));
            }

            return true;
        }
        public void RemoveAttachment(JobAttachmentBag attachment)
        {
            // The index is taken before removal; the attachments from that position on move up one
            // place, and they are the ones renumbered.
            var index = this.Attachments.IndexOf(attachment);

            this.Attachments.Remove(attachment);

            if (this.TESSIExport)
            {
                for (int i = index; i < this.Attachments.Count; i++)
                {
                    try
                    {
                        // Splitting into at most three parts keeps any underscores in the rest of
                        // the name. Example: removing "PJ_1_a.pdf" from [PJ_1_a.pdf, PJ_2_b_c.pdf]
                        // splits the second into "PJ", "2" and "b_c.pdf", and renames it
                        // "PJ_1_b_c.pdf".
                        var newName = this.Attachments[i].Filename.Split(new[] { '_' }, 3);
                        this.Attachments[i].Filename = String.Format("PJ_{0}_{1}", i + 1, newName[2]);
                    }
                    catch (Exception ex)
                    {
                        // A name with fewer than three parts throws on newName[2]; the error is
                        // logged, that name is left as it was, and the loop goes on.
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                    }
                }
            }

            if (this.AttachmentsCollectionChanged != null)
            {
                this.AttachmentsCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, attachment));
            }
        }
    }
}
