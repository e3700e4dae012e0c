/*
 * Output-only media type formatter for text/csv. Web API picks it when content negotiation asks
 * for that type, and it writes the value as CSV text produced by CsvExportHelper. The optional
 * QueryStringMapping lets a query parameter select CSV as well as the Accept header.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Garrivo.Application.BLL.Helpers.Export;

namespace Garrivo.Application.WebApi.Infrastructure.Formatters
{
	/// <summary>
	/// This formatter will allow for exporting IList objects to csv format
	/// </summary>
	public class CsvFormatter : BufferedMediaTypeFormatter
	{
		public CsvFormatter()
		{
			SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/csv"));
		}

		public CsvFormatter(QueryStringMapping mediaTypeMapping): this()
		{
			MediaTypeMappings.Add(mediaTypeMapping);
		}

		public override bool CanReadType(Type type)
		{
			// Always false, so request bodies are never bound with this formatter.
			return false;
		}

		public override bool CanWriteType(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			return true;
		}

		public override void WriteToStream(Type type, object value, Stream writeStream, HttpContent content)
		{
			using (var writer = new StreamWriter(writeStream))
			{
				// The value is treated as an IEnumerable, and the returned CSV stream is read to
				// the end as text and written into the response stream.
				var streamData = CsvExportHelper.GetCsvBytes((System.Collections.IEnumerable)value);

				writer.Write(new StreamReader(streamData).ReadToEnd());
			}
		}
	}
}
