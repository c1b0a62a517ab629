/*
 * Runs the online menus against a score server process started inside the test. It checks the
 * online high-score list, online user creation and online score submission, the first two also
 * with no server. ScoreServer picks a free loopback port, starts the server, waits until it
 * answers and sets WWW_BASE_URL. Its Dispose clears that variable and ends the process. Run can
 * continue a run without a reset, so a test can fail in a menu with no server and then retry it
 * with one. Text pulls the quoted text out of a Show line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The on-line jobs, driven through the example against the score server stand-in.
public class OnlineTests
{
	// The score server run from its dll beside the tests on a free loopback port, with WWW pointed at it
	// for as long as it runs; another client's posts go through Post.
	sealed class ScoreServer : IDisposable
	{
		/// <summary>
		/// Static, so every ScoreServer and every post shares one client.
		/// </summary>
		static readonly HttpClient client = new HttpClient();
		readonly Process process;
		readonly string url;

		public ScoreServer()
		{
			// Port 0 lets the system pick a free port. The listener is stopped at once so the
			// server process can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// Standard output is redirected and drained by BeginOutputReadLine, so a full pipe
			// cannot block the server.
			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll"));
			start.ArgumentList.Add("--urls");
			start.ArgumentList.Add(url);
			process = Process.Start(start);
			process.BeginOutputReadLine();
			// Polls every 100 ms until a post gets any answer. After 200 failed tries, about 20
			// seconds, the process is ended and the constructor throws.
			for (int tries = 0; !Answers(); tries++)
			{
				if (tries == 200)
				{
					Dispose();
					throw new TimeoutException("the score server did not answer at " + url);
				}
				Thread.Sleep(100);
			}
			// Set only once the server answers, so the game is never pointed at an address that is
			// not yet listening.
			Environment.SetEnvironmentVariable("WWW_BASE_URL", url);
		}

		bool Answers()
		{
			try
			{
				// Any HTTP status counts as an answer; only a failed connection, raised as
				// HttpRequestException, returns false.
				Post("getBestScores");
				return true;
			}
			catch (HttpRequestException)
			{
				return false;
			}
		}

		public string Post(string method, params string[] fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			// Fields alternate name and value, so ("username", "Ann", "score", "4200") becomes two
			// form fields. A repeated name keeps its last value, and an odd count throws on
			// fields[i + 1].
			for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
			// Blocks until the post to url/api/method completes. The body is returned whatever the
			// status, which is how a test reads an "error" answer.
			HttpResponseMessage answer = client.PostAsync(url + "/api/" + method, new FormUrlEncodedContent(form)).GetAwaiter().GetResult();
			return answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
		}

		public void Dispose()
		{
			// Cleared before the process ends, so later runs in this test process see no server
			// address.
			Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
			process.Kill();
			process.WaitForExit();
			process.Dispose();
		}
	}

	static readonly string[] openMenu = { "wait 20", "click startButton", "wait 2", "click pauseButton" };

	// Runs the commands (from a fresh start if asked); every one must find what it names. Gives what shows then.
	static List<string> Run(bool fresh, params string[] commands)
	{
		// With fresh false, the commands continue the current run and its open menu.
		if (fresh)
		{
			TestSupport.ResetGame();
			Host.Start(false);
		}
		foreach (string command in commands) Assert.Empty(Host.Command(command));
		return Host.Show().ToList();
	}

	// The text of the display shown at PATH ("" for one without text), or null when it isn't shown.
	static string Text(List<string> shown, string path)
	{
		string line = shown.FirstOrDefault(l => l.StartsWith("ui MELVIZOComponentManager/" + path + " at "));
		// Takes the part from " at " on and returns what lies between its first two quotes. For '
		// at 0,0 "Ann"' the split gives [" at 0,0 ", "Ann", ""], so the result is Ann. With no
		// quote, ElementAtOrDefault(1) is null and ?? gives "".
		return line == null ? null : line.Substring(line.IndexOf(" at ")).Split('"').ElementAtOrDefault(1) ?? "";
	}

	[Fact]
	public void OnlineHighScoresComeFromTheServerOrCouldNotLoad()
	{
		// Cleared first so the game has no server address. Each of the five rows then reads "could
		// not load score".
		Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
		List<string> shown = Run(true, openMenu.Concat(new[] { "click HighScoreMenuOpen", "click online", "wait 1" }).ToArray());
		for (int i = 1; i <= 5; i++) Assert.Equal("could not load score", Text(shown, "highScoresMenu/list/score" + i + "/username"));

		using (ScoreServer server = new ScoreServer())
		{
			server.Post("createPlayer", "username", "Ann");
			server.Post("createScore", "username", "Ann", "score", "4200");
			server.Post("createPlayer", "username", "Cy");
			server.Post("createScore", "username", "Cy", "score", "900");
			// Switching to local and back to online loads the list again, now from a server
			// holding Ann 4200 and Cy 900. The list is highest first, and unused rows read No
			// Score Yet.
			shown = Run(false, "click local", "click online", "wait 1");
		}
		Assert.Equal("Ann", Text(shown, "highScoresMenu/list/score1/username"));
		Assert.Equal("0000004200", Text(shown, "highScoresMenu/list/score1/score"));
		Assert.Equal("Cy", Text(shown, "highScoresMenu/list/score2/username"));
		Assert.Equal("0000000900", Text(shown, "highScoresMenu/list/score2/score"));
		Assert.Equal("No Score Yet", Text(shown, "highScoresMenu/list/score3/username"));
		// Null means the loading display is no longer shown.
		Assert.Null(Text(shown, "highScoresMenu/loading"));
	}

	[Fact]
	public void CreateUserOnlineFailsWithoutTheServerOrForATakenNameThenSucceeds()
	{
		Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
		// With no server, the prompt heading reads FAILED and the message begins with the
		// connection error.
		List<string> shown = Run(true, openMenu.Concat(new[] { "click PlayersMenuOpen", "click username", "type Bob", "click submit", "wait 1" }).ToArray());
		Assert.Equal("FAILED", Text(shown, "createUserMenu/prompt/heading"));
		Assert.StartsWith("Couldn't resolve host", Text(shown, "createUserMenu/prompt/message"));

		using (ScoreServer server = new ScoreServer())
		{
			server.Post("createPlayer", "username", "Ann");
			// try_again returns to the form. Ann already exists on the server, so that name is
			// refused and no local user is added beside Guest.
			shown = Run(false, "click try_again", "click username", "type Ann", "click submit", "wait 1");
			Assert.Equal("FAILED", Text(shown, "createUserMenu/prompt/heading"));
			Assert.Equal("The username is already taken.", Text(shown, "createUserMenu/prompt/message"));
			Assert.Equal(1, ApplicationFactory.DTO.totalUsers);

			// Bob succeeds and becomes the second local user, marked as registered online. A
			// second createPlayer for Bob then answers with an error, which shows the server
			// stored him.
			shown = Run(false, "click try_again", "click username", "type Bob", "click submit", "wait 1");
			Assert.Equal("SUCCESS", Text(shown, "createUserMenu/prompt/heading"));
			Assert.Equal("Bob", Text(shown, "mainItems/usernameMainMenu"));
			Assert.Equal(1, ApplicationFactory.DTO.users[1].hasOnlineRegistered);
			Assert.Contains("error", server.Post("createPlayer", "username", "Bob"));
		}
	}

	[Fact]
	public void SubmitTheScoreOnlineThenTheOnlineList()
	{
		using (ScoreServer server = new ScoreServer())
		{
			server.Post("createPlayer", "username", "Ann");
			server.Post("createScore", "username", "Ann", "score", "4200");
			// The same three-ball game as the local high-score test: only the first ball hits the
			// bumpers, so Guest ends with 1000.
			List<string> commands = new List<string> { "wait 20", "click startButton", "wait 2" };
			for (int ball = 1; ball <= 3; ball++)
			{
				commands.AddRange(new[] { "key Return", "wait 1" });
				if (ball == 1) commands.Add("hit PIRATE_BUMPERS");
				commands.AddRange(new[] { "wait 16", "hit BallOutCollider", "wait 10" });
			}
			Run(true, commands.ToArray());
			// ValidateScoreWrite leaves no submission pending in this build: the one pending here is what
			// the submit button needs to show.
			ApplicationFactory.DTO.users[0].onlineSubmitPending = 1;
			// Guest's 1000 is submitted and the online list reloads with Guest under Ann's 4200.
			// The submit button is hidden again and the pending flag is cleared.
			List<string> shown = Run(false, "click NewGameButtonInterpreter", "click pauseButton", "click HighScoreMenuOpen", "click online", "wait 1", "click highScoresMenu/submit", "wait 1");
			Assert.Equal("Guest", Text(shown, "highScoresMenu/list/score2/username"));
			Assert.Equal("0000001000", Text(shown, "highScoresMenu/list/score2/score"));
			Assert.Equal("Ann", Text(shown, "highScoresMenu/list/score1/username"));
			Assert.Null(Text(shown, "highScoresMenu/submit"));
			Assert.Equal(0, ApplicationFactory.DTO.users[0].onlineSubmitPending);
			// The server's own list, limited to five entries, now holds Guest.
			Assert.Contains("\"Guest\"", server.Post("getBestScores", "limit", "5"));
		}
	}
}
