using System;
using System.Collections.Generic;
using System.Linq;

namespace Cofe.Core.Utils
{
  public class ParamParser : IParamParser, ICofeService
  {
    public ParamParser(IPropertySerializer serializer)
    {
      Serializer = serializer;
    }

    /// <summary>
    /// Pairs are written in the dictionary's enumeration order.
    /// </summary>
    public string DictionaryToString(Dictionary<string, string> paramDic)
    {
      // Convert the dictionary (which is a set of key value pairs implemented inside a structure) into an enumerable
      IEnumerable<Tuple<string, string>> tupleResult = paramDic.Select(item =>
          new Tuple<string, string>(item.Key, item.Value));

      // Return the string
      return Serializer.PropertyToString(tupleResult);
    }


    /// <summary>
    /// Parsing happens in the loop below, where a repeated key makes Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    public Dictionary<string, string> StringToDictionary(string paramString)
    {
      // Get the enumerable key value pairs
      var kvp = Serializer.StringToProperty(paramString);

      // Create the dictionary
      var dictionary = new Dictionary<string, string>();

      // Add the key value pairs manually
      foreach (var v in kvp)
      {
        dictionary.Add(v.Item1, v.Item2);
      }

      // Return the dictionary
      return dictionary;
    }

    public IPropertySerializer Serializer { get; private set; }
  }
}
