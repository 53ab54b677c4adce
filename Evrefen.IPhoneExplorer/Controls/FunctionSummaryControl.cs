/*
 * A menu panel of eight description buttons, one per content area, plus a donate image and link.
 * The constructor tags each button with a ContentType. Every button shares ShowArea_Click, which
 * turns that tag into a DisplayArea event, so listeners learn which area was picked without
 * knowing the buttons. Both donate controls raise DonateClicked. Button titles, descriptions and
 * the donate image follow the frame's UI culture: they are refreshed on each CultureChanged and
 * applied once at construction.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Resources;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class FunctionSummaryControl : UserControl
    {
        /// <summary>
        /// Kept so the culture handler can read the frame's current UI culture each time it runs.
        /// </summary>
        private readonly Frame _frame;
        public event EventHandler<EventArgs<ContentType>> DisplayArea;
        public event EventHandler DonateClicked;

        protected virtual void OnDisplayArea(EventArgs<ContentType> e)
        {
            // With no subscribers the event is null and the click is dropped silently.
            if (DisplayArea != null)
                DisplayArea(this, e);
        }
        protected virtual void OnDonateClicked(EventArgs e)
        {
            if (DonateClicked != null)
                DonateClicked(this, e);
        }

        public FunctionSummaryControl(Frame frame)
        {
            _frame = frame;
            // The handler can fire only after construction completes, so subscribing before
            // InitializeComponent is fine; the direct call below needs the buttons to exist first.
            _frame.CultureChanged += Frame_CultureChanged;
            InitializeComponent();
            // The tags must be set after InitializeComponent creates the buttons. A button left
            // untagged is ignored by ShowArea_Click.
            SMSButton.Tag = ContentType.SMS;
            EmailButton.Tag = ContentType.Email;
            RingtoneMakerButton.Tag = ContentType.RingtoneMaker;
            MusicButton.Tag = ContentType.Music;
            MoviesButton.Tag = ContentType.Video;
            StorageButton.Tag = ContentType.Storage;
            PhotoButton.Tag = ContentType.Picture;
            ExplorerButton.Tag = ContentType.Explorer;
            // Applies the current culture's texts once, replacing the designer defaults. The
            // handler ignores its sender and arguments, so nulls are accepted.
            Frame_CultureChanged(null, null);
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            SMSButton.Text = Strings.ReadAndSaveSMS;
            EmailButton.Text = Strings.ReadAndSaveEmails;
            RingtoneMakerButton.Text = Strings.CreateCustomRingtones;
            MusicButton.Text = Strings.SearchAndDownloadMusic;
            MoviesButton.Text = Strings.SearchAndDownloadVideos;
            StorageButton.Text = Strings.UseTheDeviceAsStorage;
            PhotoButton.Text = Strings.ShowThePhotos;
            ExplorerButton.Text = Strings.ExploreTheFilesSystem;

            // German and English get the dedicated *Desc descriptions, compared
            // case-insensitively. Any other language, for example "fr", takes the else branch and
            // reuses the general description and tooltip strings.
            if (string.Equals(_frame.CurrentUICultureInfo.TwoLetterISOLanguageName, "DE", StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(_frame.CurrentUICultureInfo.TwoLetterISOLanguageName, "EN", StringComparison.InvariantCultureIgnoreCase))
            {
                EmailButton.DescriptionText = Strings.ReadAndSaveEmailsDesc;
                RingtoneMakerButton.DescriptionText = Strings.CreateCustomRingtonesDesc;
                MusicButton.DescriptionText = Strings.SearchAndDownloadMusicDesc;
                MoviesButton.DescriptionText = Strings.SearchAndDownloadVideosDesc;
                StorageButton.DescriptionText = Strings.UseTheDeviceAsStorageDesc;
                PhotoButton.DescriptionText = Strings.ShowThePhotosDesc;
                ExplorerButton.DescriptionText = Strings.ExploreTheFilesSystemDesc;
                SMSButton.DescriptionText = Strings.ReadAndSaveSMSDesc;
            }
            else
            {
                SMSButton.DescriptionText = Strings.SMSDescription;
                EmailButton.DescriptionText = Strings.MailDescription;
                RingtoneMakerButton.DescriptionText = Strings.RingtoneEditorToolTip;
                MusicButton.DescriptionText = Strings.MusicDescription;
                MoviesButton.DescriptionText = Strings.VideoDescription;
                StorageButton.DescriptionText = Strings.StorageToolTip;
                PhotoButton.DescriptionText = Strings.PictureDescription;
                ExplorerButton.DescriptionText = Strings.FileExplorerDescription;
            }
            DonateLinkLabel.Text = Strings.Donate;

            // This selects a localized donate image by lower-cased language code. For example,
            // "pt" picks paypal_donate_pt, while an unlisted code such as "ja" falls through to
            // the English image.
            switch (_frame.CurrentUICultureInfo.TwoLetterISOLanguageName.ToLower())
            {
            case "de":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_de;
                break;
            case "fr":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_fr;
                break;
            case "pt":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_pt;
                break;
            case "tr":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_tr;
                break;
            case "it":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_it;
                break;
            case "es":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_es;
                break;
            case "zh":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_zh;
                break;
            case "ro":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_ro;
                break;
            case "ru":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_ru;
                break;
            case "sr":
                DonatePictureBox.Image = Properties.Resources.paypal_donate_sr;
                break;
            default:
                DonatePictureBox.Image = Properties.Resources.paypal_donate_en;
                break;
            }
        }


        private void ShowArea_Click(object sender, EventArgs e)
        {
            var control = sender as Control;
            // The click is forwarded only when the sender is a control whose Tag holds a
            // ContentType. Otherwise no event is raised.
            if (control != null && control.Tag != null && control.Tag is ContentType)
            {
                OnDisplayArea(new EventArgs<ContentType>((ContentType)control.Tag));
            }
        }
        private void Donate_Click(object sender, EventArgs e)
        {
            OnDonateClicked(e);
        }
        private void DonateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link's LinkLabelLinkClickedEventArgs is passed on as plain EventArgs, so
            // subscribers see the same signature as for the picture click.
            OnDonateClicked(e);
        }
    }
}
