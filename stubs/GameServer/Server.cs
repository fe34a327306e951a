// Stand-in for the game's server: answers the client's archive, run-record, leaderboard, matchmaking and name
// requests (one POST URL, JSON body dispatched on "action") from what it was sent before, kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public class Server
    {
        private const int RANK_LIST_MAX = 100;
        private const int RANK_CACHE_SECONDS = 60;

        private class MapRecord
        {
            public int BestTime;
            public long BestSeq;
            public string Operate;
            public int UseCarId;
            public long Seq;
        }

        private class Account
        {
            public string Token;
            public string Name = "";
            public JsonObject Archive;
            public int Version;
            public Dictionary<int, MapRecord> Maps = new Dictionary<int, MapRecord>();

            public int Country
            {
                get { return IntOf(Archive, "country"); }
            }

            public int Grading
            {
                get { return IntOf(Archive, "grading"); }
            }
        }

        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
        private int m_NameCount;
        private long m_Seq;

        public Server(string prefixUrl)
        {
            if (!new Uri(prefixUrl).IsLoopback)
            {
                throw new ArgumentException("the game server stand-in listens on loopback only: " + prefixUrl);
            }
            m_Listener.Prefixes.Add(prefixUrl);
        }

        public void Start()
        {
            m_Listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                try
                {
                    HttpListenerContext context = await m_Listener.GetContextAsync();
                    JsonObject reply;
                    try
                    {
                        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        reply = Handle(JsonNode.Parse(body).AsObject());
                    }
                    catch (Exception e)
                    {
                        reply = Reply(1, null, e.Message);
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // A client that went away mid-request; the next one is served.
                }
            }
        }

        private JsonObject Handle(JsonObject req)
        {
            string action = (string)req["action"];
            string token = (string)req["token"] ?? "";
            switch (action)
            {
                case "Flycar:ReadArchive":
                    return ReadArchive(token, req["data"] as JsonObject);
                case "Flycar:WriteArchive":
                    return WriteArchive(token, req["data"] as JsonObject);
                case "FlyCar:UpdateOperateRecord":
                    return UpdateOperateRecord(token, req);
                case "FlyCar:GetRankList":
                    return GetRankList(token, IntOf(req, "mapId"), IntOf(req, "country"));
                case "FlyCar:GetRealPlayerOperateList":
                    return GetRealPlayerOperateList(token, req);
                case "Flycar:EditPlayerName":
                    return EditPlayerName(token, (string)req["newName"] ?? "");
                case "Flycar:clearData":
                    m_Accounts.Remove(token);
                    return Reply(0, new JsonObject { ["code"] = 0 });
                default:
                    return Reply(1, null, "unknown action: " + action);
            }
        }

        /// <summary>
        /// data.code 0: same version; 1: the client's copy is newer (or the server has none); 2: the server's is newer.
        /// </summary>
        private JsonObject ReadArchive(string token, JsonObject data)
        {
            int clientVersion = IntOf(data, "version");
            Account account;
            if (!m_Accounts.TryGetValue(token, out account) || account.Archive == null || clientVersion > account.Version)
            {
                return Reply(0, new JsonObject { ["code"] = 1 });
            }
            if (clientVersion < account.Version)
            {
                return Reply(0, new JsonObject { ["code"] = 2, ["archive"] = account.Archive.DeepClone() });
            }
            return Reply(0, new JsonObject { ["code"] = 0 });
        }

        /// <summary>
        /// Keeps the client's copy unless the server's is newer (data.code 1 with the server's copy). An archive
        /// without a name gets the kept name, or a new one, sent back in data.name.
        /// </summary>
        private JsonObject WriteArchive(string token, JsonObject data)
        {
            Account account = GetAccount(token);
            int clientVersion = IntOf(data, "version");
            if (account.Archive != null && clientVersion < account.Version)
            {
                return Reply(0, new JsonObject { ["code"] = 1, ["archive"] = account.Archive.DeepClone() });
            }
            JsonObject result = new JsonObject { ["code"] = 0 };
            string name = (string)data["name"];
            if (string.IsNullOrEmpty(name))
            {
                if (account.Name == "")
                {
                    m_NameCount++;
                    account.Name = "Player" + m_NameCount;
                }
                result["name"] = account.Name;
            }
            else
            {
                account.Name = name;
            }
            account.Archive = (JsonObject)data.DeepClone();
            account.Archive["name"] = account.Name;
            account.Version = clientVersion;
            return Reply(0, result);
        }

        /// <summary>
        /// A best run (isBest) only keeps its time when faster; any other run becomes the map's newest run.
        /// </summary>
        private JsonObject UpdateOperateRecord(string token, JsonObject req)
        {
            Account account = GetAccount(token);
            int mapId = IntOf(req, "mapId");
            MapRecord record;
            if (!account.Maps.TryGetValue(mapId, out record))
            {
                record = new MapRecord();
                account.Maps.Add(mapId, record);
            }
            int costTime = IntOf(req, "costTime");
            m_Seq++;
            if (req["isBest"] != null && req["isBest"].GetValue<bool>())
            {
                if (record.BestTime <= 0 || costTime < record.BestTime)
                {
                    record.BestTime = costTime;
                    record.BestSeq = m_Seq;
                }
            }
            else
            {
                record.Operate = (string)req["operate"];
                record.UseCarId = IntOf(req, "useCarId");
                record.Seq = m_Seq;
            }
            return Reply(0, new JsonObject { ["code"] = 0 });
        }

        /// <summary>
        /// Ranks the kept best times on the map (country 0 = world), fastest first; myRank has rank 0 when the
        /// asker has no time there.
        /// </summary>
        private JsonObject GetRankList(string token, int mapId, int country)
        {
            List<Account> ranked = m_Accounts.Values
                .Where(a => a.Maps.ContainsKey(mapId) && a.Maps[mapId].BestTime > 0 && (country == 0 || a.Country == country))
                .OrderBy(a => a.Maps[mapId].BestTime).ThenBy(a => a.Maps[mapId].BestSeq).ToList();

            JsonArray rankArr = new JsonArray();
            JsonObject myRank = null;
            for (int i = 0; i < ranked.Count; i++)
            {
                JsonObject row = RankRow(ranked[i], i + 1, ranked[i].Maps[mapId].BestTime, ranked[i].Token == token);
                if (ranked[i].Token == token)
                {
                    myRank = (JsonObject)row.DeepClone();
                }
                if (i < RANK_LIST_MAX)
                {
                    rankArr.Add(row);
                }
            }
            if (myRank == null)
            {
                Account me;
                m_Accounts.TryGetValue(token, out me);
                myRank = RankRow(me ?? new Account(), 0, 0, true);
            }
            return Reply(0, new JsonObject
            {
                ["mapId"] = mapId,
                ["exceedTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + RANK_CACHE_SECONDS,
                ["myRank"] = myRank,
                ["rankArr"] = rankArr,
                ["country"] = country
            });
        }

        private static JsonObject RankRow(Account account, int rank, int costTime, bool isSelf)
        {
            return new JsonObject
            {
                ["isSelf"] = isSelf,
                ["rank"] = rank,
                ["name"] = account.Name,
                ["costTime"] = costTime,
                ["country"] = account.Country
            };
        }

        /// <summary>
        /// Other players' newest runs on the map, newest first: not the asker's, not the excluded names
        /// ("a,b"), grading within [minGrading, maxGrading], at most needCount.
        /// </summary>
        private JsonObject GetRealPlayerOperateList(string token, JsonObject req)
        {
            int mapId = IntOf(req, "mapId");
            int minGrading = IntOf(req, "minGrading");
            int maxGrading = IntOf(req, "maxGrading");
            HashSet<string> excluded = new HashSet<string>(((string)req["exclue"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));

            JsonArray list = new JsonArray();
            IEnumerable<Account> others = m_Accounts.Values
                .Where(a => a.Token != token && a.Maps.ContainsKey(mapId) && a.Maps[mapId].Operate != null
                    && !excluded.Contains(a.Name) && a.Grading >= minGrading && a.Grading <= maxGrading)
                .OrderByDescending(a => a.Maps[mapId].Seq)
                .Take(IntOf(req, "needCount"));
            foreach (Account a in others)
            {
                MapRecord record = a.Maps[mapId];
                list.Add(new JsonObject
                {
                    ["name"] = a.Name,
                    ["country"] = a.Country,
                    ["grading"] = a.Grading,
                    ["useCarId"] = record.UseCarId,
                    ["operate"] = record.Operate
                });
            }
            return Reply(0, new JsonObject { ["otherOperateArr"] = list });
        }

        private JsonObject EditPlayerName(string token, string newName)
        {
            Account account = GetAccount(token);
            account.Name = newName;
            if (account.Archive != null)
            {
                account.Archive["name"] = newName;
            }
            return Reply(0, new JsonObject { ["name"] = newName });
        }

        private Account GetAccount(string token)
        {
            Account account;
            if (!m_Accounts.TryGetValue(token, out account))
            {
                account = new Account { Token = token };
                m_Accounts.Add(token, account);
            }
            return account;
        }

        private static JsonObject Reply(int code, JsonObject data, string msg = "")
        {
            return new JsonObject { ["msg"] = msg, ["code"] = code, ["data"] = data };
        }

        private static int IntOf(JsonObject obj, string key)
        {
            return obj != null && obj[key] != null ? obj[key].GetValue<int>() : 0;
        }
    }
}
