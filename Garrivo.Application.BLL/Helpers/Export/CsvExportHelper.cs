/*
 * Writes any sequence of records as CSV into memory and returns a new stream over those bytes,
 * positioned at the start.
 */
using CsvHelper;
using System.Collections;
using System.IO;
using System.Linq;

namespace Garrivo.Application.BLL.Helpers.Export
{
    public static class CsvExportHelper
    {
        public static Stream GetCsvBytes(this IEnumerable data)
        {
            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            using (var csv = new CsvWriter(writer))
            {
                csv.WriteRecords(data);

                writer.Flush();

                // The byte copy outlives the disposal of the using blocks, and the Flush above
                // must run first or buffered text would be lost.
                return new MemoryStream(stream.ToArray());
            }
        }
    }
}
