/*
 * Parses a URL query into a key/value dictionary and rebuilds a URL with one parameter set.
 * BuildQueryStringUrl reads the existing query through ParseQueryString, overwrites the key,
 * escapes the other values again and lets UriBuilder put the query back on the URL.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Linq;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Text;

internal class QueryStringHelper
{
    public static IDictionary<string, string> ParseQueryString(string query)
    {
        if (query.Contains("?"))
        {
            // Drops everything through the first '?', so a full URL or a bare query both parse.
            query = query.Substring(query.IndexOf('?') + 1);
        }

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        foreach (string pair in Regex.Split(query, "&"))
        {
            string[] parts = Regex.Split(pair, "=");
            // A repeated key makes Add throw; a pair without exactly one '=', such as "a" or
            // "a=b=c", gets an empty value.
            parameters.Add(parts[0], parts.Length == 2 ? UnescapeQueryValue(parts[1]) : string.Empty);
        }
        return parameters;
    }

    public static string UnescapeQueryValue(string value)
    {
        return UnityEngine.WWW.UnEscapeURL(value);
    }

    public static string BuildQueryStringUrl(string url, string key, string value)
    {
        System.Collections.Generic.IDictionary<string, string> parameters = url.Contains("?") ? QueryStringHelper.ParseQueryString(url) : new Dictionary<string, string>();
        parameters[key] = value;
        System.Text.StringBuilder queryBuilder = new System.Text.StringBuilder();
        bool isFirst = true;
        foreach (System.Collections.Generic.KeyValuePair<string, string> parameter in parameters)
        {
            if (!isFirst)
            {
                queryBuilder.Append("&");
            }
            queryBuilder.Append(parameter.Key);
            queryBuilder.Append("=");
            // The new value goes in as given, unescaped; parsed values were unescaped earlier and
            // are escaped again here.
            queryBuilder.Append(parameter.Key == key ? parameter.Value : Uri.EscapeDataString(parameter.Value));
            isFirst = false;
        }
        UriBuilder uriBuilder = new UriBuilder(url);
        uriBuilder.Query = queryBuilder.ToString();
        return uriBuilder.ToString();
    }
}
