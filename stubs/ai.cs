// Stand-in for the OpenAI-style chat-completions service, which can't be had here. It answers from the
// request itself, in markdown: the last question and how many messages came. Run: dotnet run stubs/ai.cs [port]
#:property PublishAot=false
using System.Net;
using System.Text.Json;
var port=args.Length>0?args[0]:"5055";var listener=new HttpListener();listener.Prefixes.Add($"http://localhost:{port}/");listener.Start();
Console.WriteLine($"Bible AI stand-in: VERSEHAVEN_AI_URL=http://localhost:{port}/v1/chat/completions");
while(true){var context=listener.GetContext();using var request=JsonDocument.Parse(context.Request.InputStream);var messages=request.RootElement.GetProperty("messages");var count=messages.GetArrayLength();
 var answer=$"**You asked:** {messages[count-1].GetProperty("content").GetString()}\n\n- Messages received: `{count}`\n- This is the stand-in, not Bible AI itself.";
 var body=JsonSerializer.SerializeToUtf8Bytes(new{choices=new[]{new{message=new{role="assistant",content=answer}}}});context.Response.ContentType="application/json";context.Response.OutputStream.Write(body);context.Response.Close();}
