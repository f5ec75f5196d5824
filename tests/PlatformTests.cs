/*
 * Drives each controller command and "@" variable against the running platform service, then reads
 * the data back through a second command or a raw REST call to check what was stored. All classes
 * in the "Platform" collection share one service, so each test connects under its own tenant name;
 * this keeps its points, metadata, access-code records and events apart. Execute takes positional
 * parameters as an object[] or string[], or a bare string when only a path or id is needed. Errors
 * from the platform are expected as HttpListenerException, with ErrorCode holding the HTTP status.
 * The REST command is the exception: it returns the status as a value.
 */
using System;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace CaoProv.PELVITIA.IoTPlatform.Tests
{
    /// <summary>
    /// Every Execute command and "@" variable, against the IoT platform stand-in. Each test keeps its
    /// data under a tenant of its own.
    /// </summary>
    [Collection("Platform")]
    public class PlatformTests
    {
        /// <summary>
        /// Day1 &lt; Day2 &lt; Day3 both in time and as strings, which the $date filter and the
        /// date-ordered lists below depend on.
        /// </summary>
        private const string Day1 = "2024-01-01T00:00:00.000Z";
        private const string Day2 = "2024-01-02T00:00:00.000Z";
        private const string Day3 = "2024-01-03T00:00:00.000Z";

        /// <summary>
        /// The single fixture that xUnit injects for the whole collection.
        /// </summary>
        private readonly PlatformFixture platform;

        public PlatformTests(PlatformFixture platform)
        {
            this.platform = platform;
        }

        /// <summary>
        /// Stores {"t":1}, {"t":2} and {"t":3} at room/temp, on days 1 to 3.
        /// </summary>
        private CaoManagedProvController ConnectWithThreePoints(string tenant)
        {
            // The positional parameters are path, body and date, and each point keeps that date as
            // its $date.
            var controller = this.platform.Connect(tenant);
            controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":1}", Day1 });
            controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":2}", Day2 });
            controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":3}", Day3 });
            return controller;
        }

        /// <summary>
        /// Index 0 of the result is the HttpStatusCode, index 1 the header text, and index 2 the
        /// body as a string.
        /// </summary>
        private static object[] Rest(CaoManagedProvController controller, string method, string path)
        {
            return (object[])controller.Execute("REST", new object[] { method, path });
        }

        #region Data points

        [Fact]
        public void RestSendsTheRequestAndReturnsStatusHeadersAndBody()
        {
            var controller = this.platform.Connect("rest");

            // PUT's extra parameters are a query string, a content type and the body bytes. The
            // $date query gives the point a date, so a GET on _past(Day1) finds it.
            var put = (object[])controller.Execute("REST", new object[] { "PUT", "room/temp", "$date=" + Day1, "application/json", Encoding.UTF8.GetBytes("{\"t\":1}") });
            var get = Rest(controller, "GET", "room/temp/_past(" + Day1 + ")");

            Assert.Equal(HttpStatusCode.OK, put[0]);
            Assert.Equal(HttpStatusCode.OK, get[0]);
            Assert.Contains("application/json", (string)get[1]);
            Assert.Equal("{\"t\":1}", get[2]);
        }

        [Fact]
        public void RegistJsonStoresTheLatestAndAPastPoint()
        {
            var controller = this.platform.Connect("registjson");

            // After path, body and date come true and "on", the values
            // RegistJsonVariableStoresAtItsDate passes as Retain and BulkInsert. The point is then
            // readable both as the latest and at its date.
            Assert.Null(controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":21}", Day1, true, "on" }));

            Assert.Equal("{\"t\":21}", controller.Execute("ReferenceLatestData", "room/temp"));
            Assert.Equal("{\"t\":21}", controller.Execute("ReferencePastData", new object[] { "room/temp", Day1 }));
        }

        [Fact]
        public void RegistCsvDropsTheBodySkipLines()
        {
            var controller = this.platform.Connect("registcsv");

            // Date and the fourth parameter are null. The 1 drops the header line "t,h", so only
            // "21,5" is stored; true is the value the CSV variable test passes as NumConv.
            controller.Execute("RegistCSV", new object[] { "room/temp", "t,h\n21,5", null, null, 1, true });

            // The second parameter asks for the csv form of the latest point.
            Assert.Equal("21,5", controller.Execute("ReferenceLatestData", new object[] { "room/temp", "csv" }));
        }

        [Fact]
        public void RegistTxtWithoutRetainKeepsNoPastPoint()
        {
            var controller = this.platform.Connect("registtxt");

            // With false as the fourth parameter, the latest value is still readable, yet
            // DataCount finds no point and returns 0.
            controller.Execute("RegistTXT", new object[] { "room/note", "hello", Day1, false });

            Assert.Equal("hello", controller.Execute("ReferenceLatestData", new object[] { "room/note", "txt" }));
            Assert.Equal(0, controller.Execute("DataCount", "room/note"));
        }

        [Fact]
        public void RegistBinStoresTheBytesAsGzip()
        {
            var controller = this.platform.Connect("registbin");

            // Date and the fifth parameter are null, and "gz" asks for gzip. The point is then
            // fetched through the .bin.gz suffix and answers as application/gzip, while the body
            // text still equals the bytes sent.
            controller.Execute("RegistBIN", new object[] { "room/image", "application/octet-stream", Encoding.ASCII.GetBytes("BYTES"), null, null, "gz" });

            var get = Rest(controller, "GET", "room/image/_present.bin.gz");
            Assert.Contains("application/gzip", (string)get[1]);
            Assert.Equal("BYTES", get[2]);
        }

        [Fact]
        public void ReferenceLatestDataReadsTheLastPointWithSelect()
        {
            var controller = this.platform.Connect("latest");
            // Day2 is stored before Day1, and the expected {"t":2} is the point stored second. So
            // "latest" follows the order of storing, not the $date.
            controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":1,\"h\":5}", Day2 });
            controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":2,\"h\":6}", Day1 });

            // An empty extension and Select "t" return only the t field of that point.
            Assert.Equal("{\"t\":2}", controller.Execute("ReferenceLatestData", new object[] { "room/temp", "", "t" }));
        }

        [Fact]
        public void ReferencePastDataReadsThePointOfThatDate()
        {
            var controller = this.ConnectWithThreePoints("past");

            // Day2 picks the middle point, and a null extension with Select "t" returns just its t
            // field.
            Assert.Equal("{\"t\":2}", controller.Execute("ReferencePastData", new object[] { "room/temp", Day2, null, "t" }));
        }

        [Fact]
        public void RetrieveDataAppliesFilterTopAndSkip()
        {
            var controller = this.ConnectWithThreePoints("retrieve");

            // The filter "t ge 2" keeps t=2 and t=3, and skipping one then taking one leaves
            // [{"t":3}]. With only a path, all three points come back in date order.
            Assert.Equal("[{\"t\":3}]", controller.Execute("RetrieveData", new object[] { "room/temp", null, "t ge 2", 1, 1 }));
            Assert.Equal("[{\"t\":1},{\"t\":2},{\"t\":3}]", controller.Execute("RetrieveData", "room/temp"));
        }

        [Fact]
        public void DataCountCountsThePointsTheFilterPasses()
        {
            var controller = this.ConnectWithThreePoints("count");

            // The date is single-quoted inside the filter; $date gt Day1 passes Day2 and Day3, so
            // the count is 2.
            Assert.Equal(2, controller.Execute("DataCount", new object[] { "room/temp", "$date gt '" + Day1 + "'" }));
        }

        [Fact]
        public void UpdateJsonWithANewDateMovesThePoint()
        {
            var controller = this.ConnectWithThreePoints("updatejson");

            // The parameters are path, the point's current date, the new body and a new date, so
            // the point is rewritten and moved to the new date.
            controller.Execute("UpdateJSON", new object[] { "room/temp", Day1, "{\"t\":9}", "2024-02-01T00:00:00.000Z" });

            Assert.Equal("{\"t\":9}", controller.Execute("ReferencePastData", new object[] { "room/temp", "2024-02-01T00:00:00.000Z" }));
            // Nothing stays at Day1, so the read fails with the platform's 404 in ErrorCode.
            var missing = Assert.Throws<HttpListenerException>(() => controller.Execute("ReferencePastData", new object[] { "room/temp", Day1 }));
            Assert.Equal(404, missing.ErrorCode);
        }

        [Fact]
        public void UpdateCsvReplacesTheBodyLessItsSkipLines()
        {
            var controller = this.platform.Connect("updatecsv");
            controller.Execute("RegistCSV", new object[] { "room/temp", "1,2", Day1 });

            // Skip 1 removes "t,h" from the new body, so only "3,4" replaces the old "1,2".
            controller.Execute("UpdateCSV", new object[] { "room/temp", Day1, "t,h\n3,4", null, 1 });

            Assert.Equal("3,4", controller.Execute("ReferencePastData", new object[] { "room/temp", Day1, "csv" }));
        }

        [Fact]
        public void UpdateTxtReplacesTheText()
        {
            var controller = this.platform.Connect("updatetxt");
            controller.Execute("RegistTXT", new object[] { "room/note", "old", Day1 });

            controller.Execute("UpdateTXT", new object[] { "room/note", Day1, "new" });

            Assert.Equal("new", controller.Execute("ReferencePastData", new object[] { "room/note", Day1, "txt" }));
        }

        [Fact]
        public void UpdateBinReplacesTheBytes()
        {
            var controller = this.platform.Connect("updatebin");
            controller.Execute("RegistBIN", new object[] { "room/image", "image/png", Encoding.ASCII.GetBytes("OLD"), Day1 });

            // The date that finds the point comes second, before the MIME type and the bytes.
            controller.Execute("UpdateBIN", new object[] { "room/image", Day1, "image/png", Encoding.ASCII.GetBytes("NEW") });

            // Without a compression option the point is read at the plain .bin suffix, and the
            // stored MIME type comes back as the content type.
            var get = Rest(controller, "GET", "room/image/_past(" + Day1 + ").bin");
            Assert.Contains("image/png", (string)get[1]);
            Assert.Equal("NEW", get[2]);
        }

        [Fact]
        public void DeleteDataLeavesThePointsItsFilterSpares()
        {
            var controller = this.ConnectWithThreePoints("delete");

            // The filter names the points to delete: "t ne 2" removes t=1 and t=3 and leaves only
            // t=2.
            controller.Execute("DeleteData", new object[] { "room/temp", "t ne 2" });

            Assert.Equal("[{\"t\":2}]", controller.Execute("RetrieveData", "room/temp"));
        }

        #endregion

        #region Metadata

        [Fact]
        public void RegistMetadataWithAndWithoutJson()
        {
            var controller = this.platform.Connect("registmeta");

            // A string[] also serves as the parameter array. With no JSON, the resource is
            // registered with empty metadata {}.
            controller.Execute("RegistMetadata", new[] { "room", "{\"floor\":2}" });
            controller.Execute("RegistMetadata", new[] { "room/temp" });

            // Reading at "room" lists that resource and the resources below it, ordered by path.
            Assert.Equal("[{\"path\":\"room\",\"metadata\":{\"floor\":2}},{\"path\":\"room/temp\",\"metadata\":{}}]",
                controller.Execute("ReferenceMetadata", new object[] { "room" }));
        }

        [Fact]
        public void ReferenceMetadataPagesThroughTheResourcesBelow()
        {
            var controller = this.platform.Connect("refermeta");
            controller.Execute("RegistMetadata", new[] { "room", "{\"n\":1}" });
            controller.Execute("RegistMetadata", new[] { "room/a", "{\"n\":2}" });
            controller.Execute("RegistMetadata", new[] { "room/b", "{\"n\":3}" });

            // With both paging values at 1, the list room, room/a, room/b loses one entry to the
            // skip and keeps one, leaving only room/a.
            Assert.Equal("[{\"path\":\"room/a\",\"metadata\":{\"n\":2}}]", controller.Execute("ReferenceMetadata", new object[] { "room", 1, 1 }));
        }

        [Fact]
        public void UpdateMetadataReplacesIt()
        {
            var controller = this.platform.Connect("updatemeta");
            controller.Execute("RegistMetadata", new[] { "room", "{\"n\":1}" });

            controller.Execute("UpdateMetadata", new[] { "room", "{\"n\":2}" });

            Assert.Equal("[{\"path\":\"room\",\"metadata\":{\"n\":2}}]", controller.Execute("ReferenceMetadata", new object[] { "room" }));
        }

        [Fact]
        public void DeleteMetadataRemovesIt()
        {
            var controller = this.platform.Connect("deletemeta");
            controller.Execute("RegistMetadata", new[] { "room", "{\"n\":1}" });

            controller.Execute("DeleteMetadata", "room");

            // After deletion the listing is an empty array, not a 404, unlike deleted access-code
            // data.
            Assert.Equal("[]", controller.Execute("ReferenceMetadata", new object[] { "room" }));
        }

        #endregion

        #region Access-code data

        [Fact]
        public void RegistAccessCodeDataStoresTheRecord()
        {
            var controller = this.platform.Connect("registcode");

            // A single JSON object is stored as one record and read back inside an array.
            controller.Execute("RegistAccessCodeData", new[] { "guest", "{\"n\":1}" });

            Assert.Equal("[{\"n\":1}]", controller.Execute("ReferenceAccessCodeData", new object[] { "guest" }));
        }

        [Fact]
        public void ReferenceAccessCodeDataAppliesFilterTopAndSkip()
        {
            var controller = this.platform.Connect("refercode");
            // An array body stores one record per element.
            controller.Execute("RegistAccessCodeData", new[] { "guest", "[{\"n\":1},{\"n\":2},{\"n\":3}]" });

            // "n gt 1" leaves n=2 and n=3, and skipping one then taking one gives [{"n":3}].
            Assert.Equal("[{\"n\":3}]", controller.Execute("ReferenceAccessCodeData", new object[] { "guest", "n gt 1", 1, 1 }));
        }

        [Fact]
        public void DataCountAccessCodeDataCountsTheMatchingRecords()
        {
            var controller = this.platform.Connect("countcode");
            controller.Execute("RegistAccessCodeData", new[] { "guest", "[{\"n\":1},{\"n\":2},{\"n\":3}]" });

            // "n ge 2" matches n=2 and n=3, so the result is the integer 2.
            Assert.Equal(2, controller.Execute("DataCountAccessCodeData", new[] { "guest", "n ge 2" }));
        }

        [Fact]
        public void UpdateAccessCodeDataReplacesTheRecords()
        {
            var controller = this.platform.Connect("updatecode");
            controller.Execute("RegistAccessCodeData", new[] { "guest", "{\"n\":1}" });

            // The listing afterwards holds the n=2 record alone, so the update replaces the
            // records instead of adding to them.
            controller.Execute("UpdateAccessCodeData", new[] { "guest", "{\"n\":2}" });

            Assert.Equal("[{\"n\":2}]", controller.Execute("ReferenceAccessCodeData", new object[] { "guest" }));
        }

        [Fact]
        public void DeleteAccessCodeDataRemovesTheRecords()
        {
            var controller = this.platform.Connect("deletecode");
            controller.Execute("RegistAccessCodeData", new[] { "guest", "{\"n\":1}" });

            controller.Execute("DeleteAccessCodeData", "guest");

            // Reading deleted access-code data gives a 404.
            var missing = Assert.Throws<HttpListenerException>(() => controller.Execute("ReferenceAccessCodeData", new object[] { "guest" }));
            Assert.Equal(404, missing.ErrorCode);
        }

        #endregion

        #region Events

        [Fact]
        public void RegistEventDataReturnsTheIdThatFindsTheEvent()
        {
            var controller = this.platform.Connect("registevent");

            // The only parameter is the event JSON, and the result is the new event's id as a
            // string.
            var id = (string)controller.Execute("RegistEventData", "{\"kind\":\"alarm\"}");

            // The stored event comes back with "$id" added after its own fields.
            Assert.Equal("{\"kind\":\"alarm\",\"$id\":\"" + id + "\"}", controller.Execute("ReferenceEventData", new object[] { id }));
        }

        [Fact]
        public void ReferenceEventDataAppliesFilterTopAndSkip()
        {
            var controller = this.platform.Connect("referevent");
            controller.Execute("RegistEventData", "{\"n\":1}");
            controller.Execute("RegistEventData", "{\"n\":2}");
            controller.Execute("RegistEventData", "{\"n\":3}");

            // A null id lists the events. "n gt 1" keeps events 2 and 3, and skipping one then
            // taking one leaves the third, whose $id shows that ids count up from 1 within the
            // tenant.
            Assert.Equal("[{\"n\":3,\"$id\":\"3\"}]", controller.Execute("ReferenceEventData", new object[] { null, "n gt 1", 1, 1 }));
        }

        [Fact]
        public void UpdateEventDataAnswersTheEvent()
        {
            var controller = this.platform.Connect("updateevent");
            var id = (string)controller.Execute("RegistEventData", "{\"n\":1}");

            // The answer is attached under "$response" after the event's own fields, which are
            // left as they were.
            controller.Execute("UpdateEventData", new[] { id, "{\"ok\":true}" });

            Assert.Equal("{\"n\":1,\"$id\":\"" + id + "\",\"$response\":{\"ok\":true}}", controller.Execute("ReferenceEventData", new object[] { id }));
        }

        [Fact]
        public void DeleteEventDataRemovesTheEvent()
        {
            var controller = this.platform.Connect("deleteevent");
            var id = (string)controller.Execute("RegistEventData", "{\"n\":1}");

            controller.Execute("DeleteEventData", id);

            // An empty parameter array lists all events, and after the deletion there are none.
            Assert.Equal("[]", controller.Execute("ReferenceEventData", new object[0]));
        }

        #endregion

        #region Variables

        [Fact]
        public void RegistJsonVariableStoresAtItsDate()
        {
            var controller = this.platform.Connect("varjson");

            // Assigning Value is what sends the store; the options take the place of the
            // positional Execute parameters.
            controller.AddVariable("@RegistJSON", "ResourcePath=room/temp,Date=" + Day1 + ",Retain=true,BulkInsert=on").Value = "{\"t\":1}";

            Assert.Equal("{\"t\":1}", controller.Execute("ReferencePastData", new object[] { "room/temp", Day1 }));
        }

        [Fact]
        public void RegistCsvVariableSkipsLines()
        {
            var controller = this.platform.Connect("varcsv");

            // A plain name needs the Type option, and Skip=1 drops the line "t", so "1" is stored.
            controller.AddVariable("csv", "Type=@RegistCSV,ResourcePath=room/temp,Skip=1,NumConv=true").Value = "t\n1";

            Assert.Equal("1", controller.Execute("ReferenceLatestData", new object[] { "room/temp", "csv" }));
        }

        [Fact]
        public void RegistTxtVariableStoresText()
        {
            var controller = this.platform.Connect("vartxt");

            controller.AddVariable("@RegistTXT", "ResourcePath=room/note,Date=" + Day1).Value = "hello";

            Assert.Equal("hello", controller.Execute("ReferencePastData", new object[] { "room/note", Day1, "txt" }));
        }

        [Fact]
        public void RegistBinVariableStoresBytes()
        {
            var controller = this.platform.Connect("varbin");

            // Compression=gz gives the same gzip storage as RegistBIN's "gz" parameter.
            controller.AddVariable("@RegistBIN", "ResourcePath=room/image,MimeType=image/png,Compression=gz").Value = Encoding.ASCII.GetBytes("BYTES");

            var get = Rest(controller, "GET", "room/image/_present.bin.gz");
            Assert.Contains("application/gzip", (string)get[1]);
            Assert.Equal("BYTES", get[2]);
        }

        [Fact]
        public void ReferenceLatestDataVariableReadsWithItsOptions()
        {
            var controller = this.platform.Connect("varlatest");
            controller.Execute("RegistJSON", new object[] { "room/temp", "{\"t\":1,\"h\":5}" });

            // Reading Value fetches the point, and Select=h keeps only h.
            Assert.Equal("{\"h\":5}", controller.AddVariable("@ReferenceLatestData", "ResourcePath=room/temp,Extension=json,Select=h").Value);
        }

        [Fact]
        public void DataCountVariableCountsWithItsFilter()
        {
            var controller = this.ConnectWithThreePoints("varcount");

            // Value is the count as an int; only t=3 passes the filter.
            Assert.Equal(1, controller.AddVariable("@DataCount", "ResourcePath=room/temp,Filter=t eq 3").Value);
        }

        #endregion

        #region Errors from the platform

        [Fact]
        public void AWrongAccessCodeIsRefusedWith401()
        {
            // The wrong code is refused with 401 at the first request.
            var controller = this.platform.Connect("errors", "WRONG");

            var refused = Assert.Throws<HttpListenerException>(() => controller.Execute("DataCount", "room/temp"));
            Assert.Equal(401, refused.ErrorCode);
        }

        [Fact]
        public void AMissingPointIsA404()
        {
            var controller = this.platform.Connect("errors");

            var missing = Assert.Throws<HttpListenerException>(() => controller.Execute("ReferenceLatestData", "room/none"));
            Assert.Equal(404, missing.ErrorCode);
            // The exception's message carries the requested path.
            Assert.Contains("room/none", missing.Message);
        }

        [Fact]
        public void AnApiVersionThePlatformDoesNotServeIsA404()
        {
            // The extra option asks for an API version the service does not serve, so the request
            // ends in a 404.
            var controller = this.platform.Connect("errors", PlatformFixture.AccessCode, ",APIVersion=v2");

            var missing = Assert.Throws<HttpListenerException>(() => controller.Execute("DataCount", "room/temp"));
            Assert.Equal(404, missing.ErrorCode);
        }

        [Fact]
        public void RestReturnsAnErrorStatusAsAValue()
        {
            var controller = this.platform.Connect("errors");

            // REST does not throw on an error status; the 404 arrives as HttpStatusCode.NotFound
            // at index 0.
            Assert.Equal(HttpStatusCode.NotFound, Rest(controller, "GET", "room/none/_present")[0]);
        }

        [Fact]
        public async Task AGzipAnswerIsReadInTheCharsetItNames()
        {
            // A local HttpListener on a free port answers here instead of the shared service, so
            // the test controls how the answers are encoded.
            int port = PlatformFixture.FreePort();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
                server.Start();
                // A server may compress its answer, and name a charset other than UTF-8.
                var answers = Task.Run(() =>
                {
                    // Answers exactly two requests, in order: a 200 containing a Latin-1
                    // character, then a 404 whose body names the path.
                    foreach (var answer in new[] { Tuple.Create(200, "{\"t\":\"\u00e9\"}"), Tuple.Create(404, "no point at room/none") })
                    {
                        var response = server.GetContext().Response;
                        response.StatusCode = answer.Item1;
                        response.ContentType = "text/plain; charset=ISO-8859-1";
                        response.AddHeader("Content-Encoding", "gzip");
                        // The body is encoded as ISO-8859-1 and gzip-compressed. Disposing the
                        // GZipStream also closes the response stream, which sends the answer.
                        using (var gzip = new GZipStream(response.OutputStream, CompressionMode.Compress))
                        {
                            byte[] body = Encoding.GetEncoding("ISO-8859-1").GetBytes(answer.Item2);
                            gzip.Write(body, 0, body.Length);
                        }
                    }
                });
                var controller = new CaoManagedProvController();
                controller.Connect("IoT", string.Format("BaseURL=http://127.0.0.1:{0},TenantID=t01,AccessCode=CODE", port));

                // Passes only if the controller undoes the gzip and decodes with the charset the
                // answer names, so that é comes through intact.
                Assert.Equal("{\"t\":\"\u00e9\"}", controller.Execute("ReferenceLatestData", "room/temp"));
                // The error body is likewise decompressed and decoded before it goes into the
                // exception message.
                var missing = Assert.Throws<HttpListenerException>(() => controller.Execute("ReferenceLatestData", "room/none"));
                Assert.Contains("room/none", missing.Message);
                // Awaiting the task surfaces any failure on the answering side and keeps the
                // listener open until both answers are written.
                await answers;
            }
        }

        #endregion
    }
}
