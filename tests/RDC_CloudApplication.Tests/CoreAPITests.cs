/*
 * Integration tests that host the real CoreAPI on a free loopback port and call it over HTTP with
 * WebClient, matching on the raw JSON text that comes back. The static Address initializer starts
 * the host once, and every test shares it and its stored data for the life of the process, so each
 * test uses its own email addresses. Some tests also construct CoreAPI directly to read a user's
 * stored password.
 */
using System.Net;
using System.Net.Sockets;
using Remote_Device_Controller_CloudApp;
using Xunit;

namespace RDC_CloudApplication.Tests
{
    public class CoreAPITests
    {
        /// <summary>
        /// Initialised on first use of the class, and the host it opens is never closed.
        /// </summary>
        private static readonly string Address = StartService();

        private static string StartService()
        {
            // Port 0 makes the OS choose a free port, which is released again so the service can
            // bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string address = "http://127.0.0.1:" + port + "/";
            Program.Start(address);
            return address;
        }

        private static string Get(string path)
        {
            // WebClient throws WebException for an error status, which RemovedUserIsGone relies
            // on.
            return new WebClient().DownloadString(Address + path);
        }

        private static string Post(string path, string json)
        {
            WebClient client = new WebClient();
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            return client.UploadString(Address + path, json);
        }

        private static string Delete(string path)
        {
            // Passing DELETE as the method sends that verb with an empty body.
            return new WebClient().UploadString(Address + path, "DELETE", "");
        }

        [Fact]
        public void StatusIsLive()
        {
            // Results are JSON serialised, so a string comes back wrapped in quotes.
            Assert.Equal("\"Live\"", Get("Status"));
        }

        [Fact]
        public void CreatedUsersAreListedAndFoundByEmail()
        {
            string created = Post("CreateRDCUser", "{\"email\":\"ann@example.com\",\"password\":\"a1\",\"name\":\"Ann\"}");
            Post("CreateRDCUser", "{\"email\":\"bob@example.com\",\"password\":\"b1\",\"name\":\"Bob\"}");
            Assert.Contains("\"fullname\":\"Ann\"", created);

            string all = Get("GetAllRDCUsers");
            Assert.Contains("\"email\":\"ann@example.com\"", all);
            Assert.Contains("\"email\":\"bob@example.com\"", all);
            Assert.DoesNotContain("password", all);
            // The stored password must not equal the plaintext that was submitted.
            Assert.NotEqual("a1", new CoreAPI().Get_RDC_User("ann@example.com").password);

            string ann = Get("GetRDCUser/ann@example.com");
            Assert.Contains("\"fullname\":\"Ann\"", ann);
            Assert.DoesNotContain("Bob", ann);
        }

        [Fact]
        public void UpdateChangesNameAndPassword()
        {
            Post("CreateRDCUser", "{\"email\":\"cy@example.com\",\"password\":\"c1\",\"name\":\"Cy\"}");
            string c1 = new CoreAPI().Get_RDC_User("cy@example.com").password;
            Post("UpdateRDCUser", "{\"email\":\"cy@example.com\",\"password\":\"c2\",\"name\":\"Cyrus\"}");

            string cy = Get("GetRDCUser/cy@example.com");
            Assert.Contains("\"fullname\":\"Cyrus\"", cy);
            string c2 = new CoreAPI().Get_RDC_User("cy@example.com").password;
            Assert.NotEqual(c1, c2);
            // Updating changes the stored password, and it still must not be the plaintext.
            Assert.NotEqual("c2", c2);
        }

        [Fact]
        public void RemovedUserIsGone()
        {
            Post("CreateRDCUser", "{\"email\":\"dee@example.com\",\"password\":\"d1\",\"name\":\"Dee\"}");

            // A GET to the remove route fails, so only DELETE reaches it.
            Assert.Throws<WebException>(() => Get("RemoveRDCUser/dee@example.com"));
            Assert.Equal("\"Removed Successfully\"", Delete("RemoveRDCUser/dee@example.com"));
            Assert.DoesNotContain("dee@example.com", Get("GetAllRDCUsers"));
        }

        [Fact]
        public void UnknownEmailIsNotFound()
        {
            // A missing user comes back as JSON null, while removal reports a message.
            Assert.Equal("null", Get("GetRDCUser/nobody@example.com"));
            Assert.Equal("null", Post("UpdateRDCUser", "{\"email\":\"nobody@example.com\",\"password\":\"x\",\"name\":\"X\"}"));
            Assert.Equal("\"User not found\"", Delete("RemoveRDCUser/nobody@example.com"));
        }

        [Fact]
        public void GetResponseGivesTheLastSubmitted()
        {
            Post("SubmitResponse", "{\"response\":\"first\"}");
            Post("SubmitResponse", "{\"response\":\"second\"}");

            // Only the most recently submitted response is returned.
            Assert.Equal("\"second\"", Get("GetResponse"));
        }
    }
}
