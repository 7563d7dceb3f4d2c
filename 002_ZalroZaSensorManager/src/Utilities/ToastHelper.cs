/*
 * Shows a Windows toast notification with a title, a message and a local image, raised on the WPF
 * UI thread.
 */
using NLog;
using System.Linq;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace ZalroZa.SensorManager.Utilities
{
    public static class ToastHelper
    {
        public static void ShowToast(string message, string image, string title = "Barcode scanned")
        {
            var toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText02);

            // text
            var stringElements = toastXml.GetElementsByTagName("text");
            // The ToastImageAndText02 template has two text elements: the first gets the title,
            // the second the message.
            stringElements[0].AppendChild(toastXml.CreateTextNode(title));
            stringElements[1].AppendChild(toastXml.CreateTextNode(message));

            // image
            var imageElement = ((XmlElement)toastXml.GetElementsByTagName("image")[0]);
            // The image becomes a file URI, so image should be an absolute local path.
            imageElement.Attributes.First(a => a.NodeName == "src").NodeValue = "file:///" + image;

            var toast = new Windows.UI.Notifications.ToastNotification(toastXml);
            // Invoke blocks the caller until this delegate has run on the UI thread. The notifier
            // is named with the main window's title.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                
                var notifier = ToastNotificationManager.CreateToastNotifier(System.Windows.Application.Current.MainWindow.Title);
                notifier.Show(toast);
            });


        }
    }
}
