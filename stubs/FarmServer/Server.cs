// Stand-in for the game's server: answers the client's API calls (DES-encrypted JSON in the
// json_data query) on 127.0.0.1, with users and goods from data.json and state kept in memory.
// Goods photos are served as a blank placeholder image.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using RalveVo.Common;

namespace FarmServer
{
    public class Server
    {
        const string ApiPath = "/farmsystem/interfaces/mainclient.action";
        const string PhotoPath = "/farmsystem/photo/";
        readonly HttpListener listener = new HttpListener();
        readonly JArray users, goods;
        readonly JObject holdings = new JObject();
        readonly byte[] blank = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.png"));
        readonly int port;

        public Server(int port)
        {
            this.port = port;
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            users = (JArray)data["users"];
            goods = (JArray)data["goods"];
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            new Server(port).Start();
            Console.WriteLine("FarmServer ready on http://127.0.0.1:" + port + ApiPath);
            Thread.Sleep(Timeout.Infinite);
        }

        public Server Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return this;
        }

        public void Stop() { listener.Close(); }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                byte[] body = null;
                if (path == ApiPath)
                {
                    context.Response.ContentType = "application/json; charset=utf-8";
                    body = Encoding.UTF8.GetBytes(Answer(context.Request.RawUrl).ToString(Newtonsoft.Json.Formatting.None));
                }
                else if (path.StartsWith(PhotoPath))
                {
                    context.Response.ContentType = "image/png";
                    body = blank;
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>The answer to one request: json_data is taken from the raw query, where the client leaves '+' unescaped.</summary>
        public JObject Answer(string rawUrl)
        {
            JObject request;
            try
            {
                int start = rawUrl.IndexOf("json_data=", StringComparison.Ordinal) + "json_data=".Length;
                string value = rawUrl.Substring(start).Split('&')[0];
                request = JObject.Parse(DES.Decrypt(Uri.UnescapeDataString(value)));
            }
            catch (Exception)
            {
                return Fail("请求数据错误");
            }
            lock (this)
            {
                return Dispatch((int?)request["action"] ?? 0, (JObject)request["resData"] ?? new JObject());
            }
        }

        static JObject Fail(string msg) { return new JObject { ["ret"] = 1, ["Msg"] = msg }; }

        static JObject Ok(string msg) { return new JObject { ["ret"] = 0, ["Msg"] = msg }; }

        JObject User(JObject data) { return users.Children<JObject>().FirstOrDefault(u => (int)u["user_id"] == ((int?)data["user_id"] ?? -1)); }

        JObject Goods(JObject data) { return goods.Children<JObject>().FirstOrDefault(g => (int)g["goods_id"] == ((int?)data["goods_id"] ?? -1)); }

        int Held(JObject user, JToken item) { return (int?)holdings[user["user_id"] + "_" + item["goods_id"]] ?? 0; }

        JObject Dispatch(int action, JObject data)
        {
            JObject user = User(data);
            JObject item = Goods(data);
            switch (action)
            {
                case 1002:
                    user = users.Children<JObject>().FirstOrDefault(u => (string)u["user_name"] == (string)data["user_name"] && (string)u["user_password"] == (string)data["user_password"]);
                    if (user == null) return Fail("账号或密码错误");
                    JObject login = Ok("登录成功");
                    foreach (string key in new[] { "user_id", "photo_id", "user_money", "user_nickName" }) login[key] = user[key];
                    login["now_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    return login;
                case 1003:
                    if (user == null) return Fail("用户不存在");
                    user["photo_id"] = data["photo_id"];
                    return Ok("头像修改成功");
                case 1004:
                    if (string.IsNullOrEmpty((string)data["user_nickName"])) return Fail("昵称不能为空");
                    if (user == null) return Fail("用户不存在");
                    user["user_nickName"] = data["user_nickName"];
                    return Ok("昵称修改成功");
                case 1006:
                    return Fail("支付未完成：用户" + data["user_id"] + "充值" + data["user_money"] + "金币未到账");
                case 1007:
                case 1008:
                    if (action == 1007 && user == null) return Fail("用户不存在");
                    string[] fields = action == 1007
                        ? new[] { "goods_id", "goods_name", "goods_type", "goods_unit", "goods_weight", "goods_buyMoney", "goods_sellMoney", "goods_time", "goods_describe" }
                        : new[] { "goods_id", "goods_name", "goods_type", "goods_unit", "goods_weight", "goods_buyMoney", "goods_sellMoney", "goods_stock", "goods_shape", "goods_describe" };
                    int page = (int?)data["page"] ?? 1, pageSize = (int?)data["pageSize"] ?? 12;
                    var list = new JArray();
                    foreach (JObject g in goods.Children<JObject>().Where(g => (string)g["goods_type"] == (string)data["goods_type"]).Skip((page - 1) * pageSize).Take(pageSize))
                    {
                        var row = new JObject();
                        foreach (string key in fields) row[key] = g[key];
                        row["goods_photo"] = "http://127.0.0.1:" + port + PhotoPath + g["goods_id"] + ".png";
                        if (action == 1007) row["goods_number"] = Held(user, g);
                        list.Add(row);
                    }
                    JObject answer = Ok("获取成功");
                    answer["resData"] = list;
                    return answer;
                case 1009:
                    if (user == null) return Fail("用户不存在");
                    if (item == null) return Fail("商品不存在");
                    int number = (int?)data["deal_number"] ?? 0;
                    int cost = (int)item["goods_buyMoney"] * number;
                    if ((int)item["goods_stock"] < number) return Fail("库存不足");
                    if ((int)user["user_money"] < cost) return Fail("余额不足");
                    user["user_money"] = (int)user["user_money"] - cost;
                    item["goods_stock"] = (int)item["goods_stock"] - number;
                    holdings[user["user_id"] + "_" + item["goods_id"]] = Held(user, item) + number;
                    JObject bought = Ok("购买成功");
                    bought["deal_money"] = cost;
                    return bought;
                case 1010:
                case 1011:
                case 1012:
                case 1013:
                case 1014:
                    return user == null || item == null ? Fail("使用失败") : Ok("使用成功");
                case 1015:
                    if (user == null) return Fail("用户不存在");
                    int sum = 0;
                    foreach (JObject g in goods.Children<JObject>())
                    {
                        sum += Held(user, g) * (int)g["goods_sellMoney"];
                        holdings.Remove(user["user_id"] + "_" + g["goods_id"]);
                    }
                    user["user_money"] = (int)user["user_money"] + sum;
                    return Ok("一键卖出成功，获得" + sum + "金币");
                default:
                    return Fail("未知的接口");
            }
        }
    }
}
