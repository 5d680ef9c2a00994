using System;
using System.Collections.Generic;

namespace Cofe.Core.Utils
{
  /// <summary>
  /// Writes each pair as "key=value;" and reads that form back, so keys and values must not contain
  /// '=' or ';'.
  /// </summary>
  public class HtmlAttributeStringSerializer : IPropertySerializer
  {
    static char sep = ';';

    public string PropertyToString(IEnumerable<Tuple<string, string>> properties)
    {
      // Create the string
      string propertyString = "";

      // Iterate through each value and parse into the string
      foreach (var p in properties)
      {
        // Put in the property...
        propertyString += p.Item1;
        propertyString += '=';

        // Convert any quotes to singular qoutes
        propertyString += p.Item2.Replace('"', '\'');
        // Every pair, the last included, ends with the separator, which the offset in Decompose
        // counts.
        propertyString += sep;
      }

      // Return the property string
      return propertyString;
    }

    static void Decompose(ref string propertyString, ref string key, ref string value)
    {
      // Split key and value pairs
      var kvp = propertyString.Split(sep);

      // Get the first pair and split them by '='
      var firstKvp = kvp[0].Split('=');

      // Fill out the values
      key = firstKvp[0];
      // A pair with no '=' throws IndexOutOfRangeException here.
      value = firstKvp[1];

      // Figure out what the rest of the string is
      var restStringLength = propertyString.Length - (key.Length + value.Length) - 2;
      // The 2 covers '=' and ';', so "a=1;b=2;" gives start 4 and length 4, leaving "b=2;".
      var restStringStart = (key.Length + value.Length) + 2;

      // If the property is gone, return
      if (restStringLength <= 0)
      {
        propertyString = "";
        return;
      }

      // Rebuild the property string
      propertyString = propertyString.Substring(restStringStart, restStringLength);
    }

    /// <summary>
    /// Parsing runs only as the result is enumerated, and an empty string yields nothing. Single
    /// quotes in values come back as double quotes.
    /// </summary>
    public IEnumerable<Tuple<string, string>> StringToProperty(string propertyString)
    {
      // Get the properties
      while (propertyString.Length > 0)
      {
        // Declare key and value strings
        string key = null;
        string value = null;

        // Decompose the property string
        Decompose(ref propertyString, ref key, ref value);

        // Convert the value string back to quotes again
        var tp = new Tuple<string, string>(key, value.Replace('\'', '"'));

        // Yield the property
        yield return tp;
      }
    }
  }
}
