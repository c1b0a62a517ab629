// Plain stand-in for the online score service that MenuCreateUser, MenuHighScore and MenuSubmitScores post to; loopback only.
// Players and scores are kept in memory. Requests are form posts; answers are JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

// Serves three form POSTs over one lock-guarded in-memory player set and score list, answering
// JSON: createPlayer refuses empty or taken names, createScore needs a known player and an
// integer, getBestScores returns the highest scores first.
WebApplication app = WebApplication.Create(args);
HashSet<string> players = new HashSet<string>();
List<(string Username, int Score)> scores = new List<(string Username, int Score)>();
object gate = new object();
JsonSerializerOptions asWritten = new JsonSerializerOptions();

IResult Answer(object value)
{
	return Results.Json(value, asWritten);
}

app.MapPost("/api/createPlayer", async (HttpRequest request) =>
{
	IFormCollection form = await request.ReadFormAsync();
	string username = form["username"].ToString();
	lock (gate)
	{
		if (username.Length == 0)
		{
			return Answer(new { error = "The username is empty." });
		}
		if (!players.Add(username))
		{
			return Answer(new { error = "The username is already taken." });
		}
	}
	return Answer(new { success = "The player was created." });
});

app.MapPost("/api/createScore", async (HttpRequest request) =>
{
	IFormCollection form = await request.ReadFormAsync();
	string username = form["username"].ToString();
	int score;
	if (!int.TryParse(form["score"].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
	{
		return Answer(new { error = "The score is not a whole number." });
	}
	lock (gate)
	{
		if (!players.Contains(username))
		{
			return Answer(new { error = "There is no such player." });
		}
		scores.Add((username, score));
	}
	return Answer(new { success = "The score was recorded." });
});

app.MapPost("/api/getBestScores", async (HttpRequest request) =>
{
	IFormCollection form = await request.ReadFormAsync();
	string limitText = form["limit"].ToString();
	int limit;
	lock (gate)
	{
		if (!int.TryParse(limitText, NumberStyles.Integer, CultureInfo.InvariantCulture, out limit))
		{
			limit = scores.Count;
		}
		return Answer(scores
			.OrderByDescending(entry => entry.Score)
			.Take(limit)
			.Select(entry => new
			{
				Player = new { username = entry.Username },
				Score = new { score = entry.Score.ToString(CultureInfo.InvariantCulture) }
			})
			.ToList());
	}
});

app.Run();
