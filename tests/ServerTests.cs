/*
 * Runs the scenes that talk to a server against a GameServer.Server, which each test starts on a
 * free loopback port. The constructor finds a port, starts the server on it and points GAME_SERVER
 * there, so the WWW requests that the scenes make go to it. Dispose stops the server and clears
 * the variable so that later tests fall back to the default address. Replies are read from the
 * scenes' result texts, sometimes after a short wait.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The server scenes, against the server stand-in on a free port of this machine.</summary>
    public class ServerTests : Play, IDisposable
    {
        readonly GameServer.Server server = new GameServer.Server();

        public ServerTests()
        {
            // Binding port 0 lets the system choose a free port. The listener is stopped again so
            // the server can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Start(url);
            // WWW reads this variable in its constructor, so every request built from here on goes
            // to this server.
            Environment.SetEnvironmentVariable("GAME_SERVER", url);
        }

        public void Dispose()
        {
            server.Stop();
            // With the variable cleared, later WWW requests use the default address again.
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
        }

        [Fact]
        public void GiftConsoleSendsTheGoldAndShowsTheReply()
        {
            Run("scene Console");
            // The number 500 is saved and echoed back in the reply, while the text "lots" gets
            // "failed".
            Run("type set_userGold 500");
            Run("call DatabaseManagerConsol User_Gift");
            Assert.Equal("Gift of 500 gold saved", Text("set_result"));
            Run("type set_userGold lots");
            Run("call DatabaseManagerConsol User_Gift");
            Assert.Equal("failed", Text("set_result"));
        }

        /// <summary>
        /// Fills every field with the name followed by the field's name, so the listing checks can
        /// expect values such as bob-email.
        /// </summary>
        static void Register(string name, string password, string gender)
        {
            foreach (string field in new[] { "email", "firstname", "lastname", "age" })
            {
                Run("type set_" + field + " " + name + "-" + field);
            }
            Run("type set_username " + name);
            Run("type set_password " + password);
            Run("type set_gender " + gender);
            Run("call SampleDatabase User_Register");
        }

        [Fact]
        public void SampleDatabaseRegistersSignsInAndListsUsersAndShowsFailures()
        {
            Run("scene SampleDatabase");
            // Ann registers first and bob second. A second bob, even with another password, is
            // refused.
            Register("ann", "pw1", "Female");
            Assert.Equal("success", Text("set_result"));
            Register("bob", "pw2", "Male");
            Register("bob", "pw3", "Female");
            Assert.Equal("failed", Text("set_result"));

            // With the check fields still empty, authentication is refused with the input message.
            Run("call SampleDatabase User_Authenticate");
            Assert.Equal("Insuff Icient Inputs", Text("check_result"));
            Run("type check_username bob");
            // A wrong password fails and leaves get_result empty. The right password returns bob's
            // record, id 2, as colon-separated fields.
            Run("type check_password pw1");
            Run("call SampleDatabase User_Authenticate");
            Run("wait 0.05");
            Assert.Equal("failed", Text("check_result"));
            Assert.Equal("", Text("get_result"));
            Run("type check_password pw2");
            Run("call SampleDatabase User_Authenticate");
            Run("wait 0.05");
            Assert.Equal("success", Text("check_result"));
            Assert.Equal("2:bob:pw2:bob-email:bob-firstname:bob-lastname:Male:bob-age", Text("get_result"));

            // Listing twice still leaves 3 children under userLister, with no row showing, so the
            // second list does not add a duplicate set.
            Run("call SampleDatabase User_ListValue");
            Run("call SampleDatabase User_ListValue");
            Run("wait 0.05");
            Assert.Equal("Successfully fetch All Database", Text("list_result"));
            Assert.False(Shown("userLister/row"));
            Assert.Equal(3, Get<UnityEngine.Transform>("userLister").childCount);
            Assert.Equal("ann", Get<InputField>("Item1/username").text);
            Assert.Equal("ann-lastname", Get<InputField>("Item1/lastname").text);
            // Female shows as dropdown value 1 and Male as 0.
            Assert.Equal(1, Get<Dropdown>("Item1/gender").value);
            Assert.Equal(0, Get<Dropdown>("Item2/gender").value);
            Assert.Equal("bob-age", Get<InputField>("Item2/age").text);

            // With the server stopped, the list call does not report success, and the rows already
            // listed stay in place.
            server.Stop();
            Run("call SampleDatabase User_ListValue");
            Run("wait 0.05");
            Assert.NotEqual("Successfully fetch All Database", Text("list_result"));
            Assert.Equal("bob-age", Get<InputField>("Item2/age").text);
        }
    }
}
