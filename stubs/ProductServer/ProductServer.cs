// Stand-in for the mobile operator's redeem server: answers a product request from its query values.
// Start: dotnet run --project stubs/ProductServer -- PREFIX KEY (or PRODUCT_SERVER and PRODUCT_SERVER_KEY).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class ProductServer
{
	static readonly string[] Prefixes = { "38063", "38093", "38073" };
	static readonly TimeSpan Wait = TimeSpan.FromHours(24);
	readonly HttpListener listener = new HttpListener();
	readonly string key;
	readonly Dictionary<string, DateTime> lastProduct = new Dictionary<string, DateTime>();

	public ProductServer(string prefix, string key)
	{
		this.key = key;
		listener.Prefixes.Add(prefix);
	}

	public void Start()
	{
		listener.Start();
		new Thread(() => { while (listener.IsListening) Serve(); }) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	void Serve()
	{
		HttpListenerContext context;
		try { context = listener.GetContext(); }
		catch (Exception) { return; }
		byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.QueryString));
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	/// <summary>ERROR02 for a wrong control code, ERROR01 for another operator's number, ERROR03 and the seconds left within 24 hours of the last product, else SUCCESS.</summary>
	string Answer(System.Collections.Specialized.NameValueCollection query)
	{
		string phone = query["phone"] ?? "";
		string message = phone + "+" + query["product"] + "+" + query["date"];
		using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
			if (Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(message))).ToLower() != query["code"])
				return "ERROR02";
		if (!Prefixes.Any(phone.StartsWith))
			return "ERROR01";
		lock (lastProduct)
		{
			DateTime now = DateTime.UtcNow;
			if (lastProduct.TryGetValue(phone, out DateTime last) && now - last < Wait)
				return "ERROR03\n" + (int)(Wait - (now - last)).TotalSeconds;
			lastProduct[phone] = now;
			return "SUCCESS";
		}
	}

	public static void Main(string[] args)
	{
		string prefix = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PRODUCT_SERVER");
		string key = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("PRODUCT_SERVER_KEY");
		if (string.IsNullOrEmpty(prefix) || string.IsNullOrEmpty(key))
		{
			Console.WriteLine("usage: ProductServer http://127.0.0.1:PORT/ KEY");
			return;
		}
		new ProductServer(prefix, key).Start();
		Console.WriteLine("product server on " + prefix);
		Thread.Sleep(Timeout.Infinite);
	}
}
