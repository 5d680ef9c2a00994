using System;
using System.Collections.Generic;

namespace Cofe.Core.Utils
{
  /// <summary>
  /// Marks a class as a service of the Cofe utilities.
  /// </summary>
  public interface ICofeService
  {
  }

  /// <summary>
  /// Turns key/value pairs into one string and back.
  /// </summary>
  public interface IPropertySerializer
  {
    string PropertyToString(IEnumerable<Tuple<string, string>> properties);

    IEnumerable<Tuple<string, string>> StringToProperty(string propertyString);
  }

  /// <summary>
  /// Turns a parameter dictionary into one string and back.
  /// </summary>
  public interface IParamParser
  {
    string DictionaryToString(Dictionary<string, string> paramDic);

    Dictionary<string, string> StringToDictionary(string paramString);
  }
}
