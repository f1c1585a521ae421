// Does the host's part for the ZENVARO plug-in and no more: creates the supplier through ISupplierEntry with a
// stand-in client, prints each report of its searches, and shows its preferences page.
//   SupplierHost.exe search KEYWORDS [--count N] [--start N] [--in-stock] | mpn PART | spn PART | options [--read-only]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melnotro.DXP.Client.DataCollection.SupplierSource;
using Melnotro.DXP.Common.Collections;
using SDKSupplier;
using SDKSupplier.ZENVARO;

namespace SupplierHost
{
    /// <summary>Stand-in for the host's client.</summary>
    internal class Client : IClient
    {
    }

    /// <summary>
    /// Reads the command and either runs one search or shows the preferences page. It returns 0, or
    /// returns 1 after printing usage when the command is unknown or its argument is missing.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// WinForms dialogs need a single-threaded apartment, and the options command opens one.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // Null when there are no arguments; it matches no command and ends at the usage
            // message.
            var command = args.FirstOrDefault();
            var client = new Client();
            if (command == "options")
            {
                ShowOptions(client, args.Contains("--read-only"));
                return 0;
            }

            // Every search command needs its term as the second argument; options has already
            // taken its own branch above.
            if (args.Length < 2 || (command != "search" && command != "mpn" && command != "spn"))
            {
                Console.Error.WriteLine("Usage: SupplierHost.exe search KEYWORDS [--count N] [--start N] [--in-stock] | mpn PART | spn PART | options [--read-only]");
                return 1;
            }

            ISupplierEntry entry = new ZENVAROSupplierEntry();
            // CreateSupplier returns object, so the handler is cast to reach the search calls and
            // the SearchReport event.
            var handler = (SupplierSearchHandler)entry.CreateSupplier(client);
            // Subscribed before any search, so that every report from it reaches PrintReport.
            handler.SearchReport += PrintReport;
            if (command == "mpn")
            {
                handler.SearchByManufacturerPartNumber(args[1], 1);
            }
            else if (command == "spn")
            {
                handler.SearchBySupplierPartNumber(args[1], null, 1);
            }
            else
            {
                var words = new List<string>();
                int count = 10, start = 0;
                var filters = new TransportSet();
                // Words and options may come in any order. --count and --start take the next
                // argument by advancing i, so a missing value throws IndexOutOfRangeException and
                // a non-number throws FormatException. For example, "search 10k resistor --count
                // 5" searches for "10k resistor" with count 5 and start 0.
                for (var i = 1; i < args.Length; i++)
                {
                    if (args[i] == "--count")
                    {
                        count = int.Parse(args[++i]);
                    }
                    else if (args[i] == "--start")
                    {
                        start = int.Parse(args[++i]);
                    }
                    else if (args[i] == "--in-stock")
                    {
                        filters.Add(0); // FilterOptions.InStock
                    }
                    else
                    {
                        words.Add(args[i]);
                    }
                }

                handler.SearchByKeyword(string.Join(" ", words), count, start, filters, null, null, 1);
            }

            return 0;
        }

        private static void PrintReport(object sender, SearchReportEventArgs e)
        {
            switch (e.Kind)
            {
                case SearchReportKind.Result:
                    var item = (ISupplierSourceRelationship)e.Data;
                    Console.WriteLine("{0}  {1} {2}  [{3}]", item.SupplierPartNumber, item.ManufacturerName, item.ManufacturerPartNumber, item.Category);
                    Console.WriteLine("  stock: {0}", item.QuantityOnHand);
                    // Each Pricing pair is printed as its key, a plus sign and its value, and the
                    // pairs are joined by commas.
                    Console.WriteLine("  prices ({0}): {1}", item.Currency, string.Join(", ", item.Pricing.Select(x => x.Key + "+ " + x.Value)));
                    Console.WriteLine("  parameters: {0}", string.Join("; ", item.Parameters.Select(x => x.Key + "=" + x.Value)));
                    break;
                case SearchReportKind.Statistics:
                    var statistics = (SupplierSearchStatistics)e.Data;
                    Console.WriteLine("statistics: {0} records, {1} results", statistics.RecordCount, statistics.SearchResultCount);
                    break;
                case SearchReportKind.NoResult:
                    Console.WriteLine("no results");
                    break;
                case SearchReportKind.Error:
                    Console.WriteLine("error: {0}", e.Data);
                    break;
                // Any kind not listed above is printed as completion.
                default:
                    Console.WriteLine("search completed");
                    break;
            }
        }

        /// <summary>
        /// Shows the preferences page in a dialog, as the host does; on OK a modified page takes
        /// its state, which saves the preferences.
        /// </summary>
        private static void ShowOptions(IClient client, bool readOnly)
        {
            var page = new ZENVAROOptionsForm(new ZENVAROPreferences(client), client) { Dock = DockStyle.Fill };
            page.SetReadOnly(readOnly);
            using (var dialog = new Form { Text = page.Caption, ClientSize = new System.Drawing.Size(460, 273), StartPosition = FormStartPosition.CenterScreen })
            {
                // The right-to-left flow puts the first button added, Cancel, at the right edge
                // and OK to its left.
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                // The filled page is added before the bottom panel because WinForms docks from the
                // end of the collection. That way the buttons take their 40 pixels first and the
                // page fills the rest.
                dialog.Controls.Add(page);
                dialog.Controls.Add(buttons);
                // Enter presses OK and Esc presses Cancel; each button's DialogResult closes the
                // dialog with that result.
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                // Cancel, closing the window, or OK with nothing changed all leave the preferences
                // as they were.
                if (dialog.ShowDialog() == DialogResult.OK && page.Modified)
                {
                    page.GetStateControls();
                }
            }
        }
    }
}
