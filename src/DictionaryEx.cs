/*
 * Reading a missing key returns default(TValue), e.g. null, instead of throwing, but only through
 * DictionaryEx-typed references, since this indexer hides the base one rather than overriding it.
 */
using System;
using System.Collections.Generic;

public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    public TValue this[TKey indexKey]
    {
        get { 
        
            try
            {
                return base[indexKey];
            }
            catch (Exception) { 
            
                return default(TValue);
            }
            
        }
        set { 
        
            base[indexKey] = value;
        }
    }
}
