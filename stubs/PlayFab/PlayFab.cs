// Stand-in for the PlayFab SDK and backend (in memory); not the game's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.AdminModels;
using PlayFab.ClientModels;
using static PlayFab.PlayFabBackend;

namespace PlayFab
{
    public enum PlayFabErrorCode { NotAuthenticated, InvalidParams, AccountNotFound, ContentNotFound }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
    }

    public static class PlayFabSettings
    {
        public static string TitleId, DeveloperSecretKey;
    }

    public static class SimpleJson
    {
        public static string SerializeObject(object obj)
        {
            return JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class PlayFabBackend
    {
        internal class Player
        {
            public string Id, Name;
            public Dictionary<string, int> Stats = new();
        }

        internal static Dictionary<string, Player> Players = new();
        internal static Dictionary<string, List<Player>> Boards = new();
        internal static Player Me;

        public static void Reset()
        {
            Players.Clear();
            Boards.Clear();
            Me = null;
        }

        internal static string Dir(string sub)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("PLAYFAB_TITLE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "PlayFabTitle"), sub);
        }

        internal static PlayFabError Error(PlayFabErrorCode code, string message)
        {
            return new PlayFabError { Error = code, ErrorMessage = message };
        }

        internal static void Answer<T>(Action<T> onResult, Action<PlayFabError> onError, Func<object> work, bool needsLogin = true)
        {
            var answer = needsLogin && Me == null ? Error(PlayFabErrorCode.NotAuthenticated, "Not logged in") : work();
            if (answer is PlayFabError error)
            {
                onError?.Invoke(error);
            }
            else
            {
                onResult?.Invoke((T)answer);
            }
        }

        internal static List<PlayerLeaderboardEntry> Board(string statistic, bool withMe)
        {
            var list = Boards.GetValueOrDefault(statistic, new()).OrderByDescending(p => p.Stats[statistic]).ToList();
            if (withMe && !list.Contains(Me))
            {
                list.Add(Me);
            }
            return list.Select((p, i) => new PlayerLeaderboardEntry { DisplayName = p.Name, PlayFabId = p.Id, Position = i, StatValue = p.Stats.GetValueOrDefault(statistic) }).ToList();
        }
    }

    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return Me != null;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onResult, Action<PlayFabError> onError)
        {
            Answer(onResult, onError, () =>
            {
                if (!Players.ContainsKey(request.CustomId))
                {
                    if (!request.CreateAccount)
                    {
                        return Error(PlayFabErrorCode.AccountNotFound, "Unknown custom id");
                    }
                    Players[request.CustomId] = new Player { Id = Guid.NewGuid().ToString("N")[..16].ToUpper() };
                }
                Me = Players[request.CustomId];
                return new LoginResult { PlayFabId = Me.Id };
            }, false);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> onResult, Action<PlayFabError> onError)
        {
            Answer(onResult, onError, () => new GetTitleDataResult
            {
                Data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Dir("TitleData.json")))
                    .Where(d => request.Keys == null || request.Keys.Contains(d.Key)).ToDictionary(d => d.Key, d => d.Value)
            });
        }

        public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> onResult, Action<PlayFabError> onError)
        {
            var path = Path.GetFullPath(Path.Combine(Dir("Content"), request.Key));
            Answer(onResult, onError, () => File.Exists(path)
                ? new GetContentDownloadUrlResult { URL = new Uri(path).AbsoluteUri, Request = request }
                : Error(PlayFabErrorCode.ContentNotFound, "No content " + request.Key));
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> onResult, Action<PlayFabError> onError)
        {
            Answer(onResult, onError, () =>
            {
                foreach (var s in request.Statistics)
                {
                    if (!Me.Stats.ContainsKey(s.StatisticName))
                    {
                        Boards.TryAdd(s.StatisticName, new());
                        Boards[s.StatisticName].Add(Me);
                    }
                    Me.Stats[s.StatisticName] = s.Value;
                }
                return new UpdatePlayerStatisticsResult();
            });
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> onResult, Action<PlayFabError> onError)
        {
            var name = request.DisplayName ?? "";
            Answer(onResult, onError, () => name.Length < 3 || name.Length > 25
                ? Error(PlayFabErrorCode.InvalidParams, "Name must have 3 to 25 characters")
                : new UpdateUserTitleDisplayNameResult { DisplayName = Me.Name = name });
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> onResult, Action<PlayFabError> onError)
        {
            Answer(onResult, onError, () => new GetLeaderboardResult
            {
                Leaderboard = Board(request.StatisticName, false).Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10).ToList()
            });
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> onResult, Action<PlayFabError> onError)
        {
            Answer(onResult, onError, () =>
            {
                var board = Board(request.StatisticName, true);
                int max = request.MaxResultsCount ?? 10;
                int start = Math.Max(0, Math.Min(board.FindIndex(e => e.PlayFabId == Me.Id) - max / 2, board.Count - max));
                return new GetLeaderboardAroundPlayerResult { Leaderboard = board.Skip(start).Take(max).ToList() };
            });
        }
    }

    public static class PlayFabAdminAPI
    {
        public static void GetContentList(GetContentListRequest request, Action<GetContentListResult> onResult, Action<PlayFabError> onError)
        {
            var dir = Dir("Content");
            Answer(onResult, onError, () => string.IsNullOrEmpty(PlayFabSettings.DeveloperSecretKey)
                ? Error(PlayFabErrorCode.NotAuthenticated, "No DeveloperSecretKey")
                : new GetContentListResult
                {
                    Contents = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                        .Select(f => new ContentInfo { Key = Path.GetRelativePath(dir, f).Replace('\\', '/') })
                        .OrderBy(c => c.Key, StringComparer.Ordinal).ToList()
                }, false);
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string TitleId, CustomId;
        public bool CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class GetTitleDataRequest
    {
        public List<string> Keys;
    }

    public class GetTitleDataResult
    {
        public Dictionary<string, string> Data;
    }

    public class GetContentDownloadUrlRequest
    {
        public string Key;
    }

    public class GetContentDownloadUrlResult
    {
        public string URL;
        public object Request;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class PlayerLeaderboardEntry
    {
        public string DisplayName, PlayFabId;
        public int Position, StatValue;
    }

    public class GetLeaderboardAroundPlayerRequest
    {
        public string StatisticName;
        public int? MaxResultsCount;
    }

    public class GetLeaderboardRequest : GetLeaderboardAroundPlayerRequest
    {
        public int StartPosition;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetLeaderboardAroundPlayerResult : GetLeaderboardResult
    {
    }
}

namespace PlayFab.AdminModels
{
    public class GetContentListRequest
    {
    }

    public class ContentInfo
    {
        public string Key;
    }

    public class GetContentListResult
    {
        public List<ContentInfo> Contents;
    }
}
