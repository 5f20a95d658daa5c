/*
 * Serves the more-games list over a local HTTP server and checks the rows built from it, their
 * links and the back button. It also echoes requests back to confirm how the HTTP client encodes
 * GET queries and POST forms. The Server answers each request on a background loop using the
 * function it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Rooster;
using UnityEngine;
using Xunit;

/// <summary>
/// A small HTTP server on this machine; it answers each request, given as "METHOD /path?query body".
/// </summary>
sealed class Server : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly string url;

    public Server(Func<string, string> answer)
    {
        // Binding port 0 lets the OS choose a free port. The probe is stopped so HttpListener can
        // take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                // The request is flattened to "METHOD path body". An empty body leaves a trailing
                // space, which the echo test expects.
                string request = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] bytes = Encoding.UTF8.GetBytes(answer(request));
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        });
    }

    public void Dispose() => listener.Close();
}

public class MoreGameTests : EngineTest
{
    [Fact]
    public void MoreGamesShowsARowPerServedGameThatOpensItsAddressAndBackReturns()
    {
        // The variable is declared first so the answer lambda can read server.url once the
        // constructor has run.
        Server server = null;
        server = new Server(request => request.StartsWith("GET /moregame.json")
            ? "{\"data\":[{\"name\":\"A\",\"url\":\"http://a\",\"image\":\"" + server.url + "a.png\"},{\"name\":\"B\",\"url\":\"http://b\",\"image\":\"\"}]}"
            : "icon");
        using (server)
        {
            // MOREGAME_URL points the scene at this server. It is set before the load so the scene
            // can read it.
            Environment.SetEnvironmentVariable("MOREGAME_URL", server.url);
            Application.LoadLevel("moregame");
            // Portrait is chosen so the rows are built from the itemP prefab.
            MoreGameManager.Instance.screenType = ScreenType.Portrait;
            Engine.Run(0.1f);
        }

        MoreGameItem[] rows = UnityEngine.Object.FindObjectsOfType<MoreGameItem>();
        Assert.Equal(new[] { "A", "B" }, rows.Select(row => row.txtName.text));
        Assert.All(rows, row => Assert.Equal("itemP(Clone)", row.name));
        // Only row A has an image URL on the server, and its texture is expected to hold four
        // bytes of raw data.
        Assert.Equal(4, ((Texture2D)rows[0].image.mainTexture).GetRawTextureData().Length);
        Assert.True(rows[1].transform.position.y < rows[0].transform.position.y);
        rows[1].gameObject.SendMessage("OnClick");
        Assert.Contains("[OpenURL] http://b", log.ToString());
        GameObject.Find("MoreGameManager").SendMessage("OnClickBack");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void AMalformedListShowsNoRows()
    {
        using (var server = new Server(request => "<html>"))
        {
            Environment.SetEnvironmentVariable("MOREGAME_URL", server.url);
            Application.LoadLevel("moregame");
            Engine.Run(0.1f);
        }

        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MoreGameItem>());
    }

    [Fact]
    public void HttpClientSendsGetGetWithQueryAndPostWithForm()
    {
        var answers = new List<string>();
        using (var server = new Server(request => request))
        {
            HTTPClientMain client = new GameObject("http").AddComponent<HTTPClientMain>();
            client.url = server.url;
            client.GET("list", response => answers.Add(response.json));
            client.GET("list", HTTPData.CreateData(new[] { "a", "b" }, new[] { "1", "2" }), response => answers.Add(response.json));
            client.POST("save", HTTPData.CreateData(new[] { "name" }, new[] { "x y" }), response => answers.Add(response.json));
            Engine.Run(0.02f);
        }

        // With no data, GET sends the bare path. Data becomes a query string for GET and a form
        // body for POST, where a space is encoded as +.
        Assert.Equal(new[] { "GET /list ", "GET /list?a=1&b=2 ", "POST /save name=x+y" }, answers);
        // Keys and values of unequal length give empty data.
        Assert.Empty(HTTPData.CreateData(new[] { "a", "b" }, new[] { "1" }));
    }
}
