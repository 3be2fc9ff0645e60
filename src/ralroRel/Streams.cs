/*
 * Maintains filtered views over a shared set of streams, transactions and config objects, and
 * tracks the lifetime of each stream. StreamBegin and StreamEnd are called as streams open and
 * close: they register or finish a stream, apply any queued user flag, and keep the filtered lists
 * in step. The FilterThread methods rebuild m_FilteredStreamList from scratch under a lock on
 * m_StreamList and report completion through m_FilterProgressEventHandler.
 * ProcessTransactionFilter and ProcessConfigObjectFilter do the same for the transaction and
 * config object lists, setting a filtered list to null when no criterion is active.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace ralroRel
{
  public partial class Streams
  {
    /// <summary>
    /// Rebuilds m_FilteredStreamList from streams whose property items match the filter tokens, so
    /// the caller must set m_FilterText and m_FilterTokens first. A stream is added at most once:
    /// each match breaks out of the item loop, and only streams passing FilterMatchNotableModeFlag
    /// are searched.
    /// </summary>
    private void FilterThreadProperties()
    {
      // The list is copied to a local so that Monitor.Exit in the finally block releases the same
      // object that was entered, even if the field is reassigned meanwhile.
      List<XzwoStream> streamList = m_StreamList;
      bool lockTaken = false;
      try
      {
        // The ref lockTaken overload lets the finally block release the lock only if it was really
        // taken.
        Monitor.Enter(streamList, ref lockTaken);
        // The list is reused and cleared rather than replaced, so holders of the existing instance
        // see the rebuilt content.
        if (m_FilteredStreamList == null)
          m_FilteredStreamList = new List<XzwoStream>();
        else
          m_FilteredStreamList.Clear();
        // Token matching runs only when the filter text is not empty and at least one token
        // exists; otherwise the else branch keeps every stream that passes
        // FilterMatchNotableModeFlag.
        if (!string.Empty.Equals(m_FilterText) && m_FilterTokens.Length != 0)
        {
          // A single token is compared directly with IndexOf; the multi-token branch below does
          // the same work through IsInStringArray, where any one token is enough.
          if (m_FilterTokens.Length == 1)
          {
            string filterToken = m_FilterTokens[0];
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  if (item.IsPropertySet || item.IsPropertySetExtended)
                  {
                    // This is a case-insensitive substring test on either the name or the value.
                    // For example, the token "addr" matches the property name "RemoteAddress".
                    if (item.PropertyName.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0 ||
                        item.PropertyValue.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                  }
                  // This is a separate if, not an else: an item that fails the property test above
                  // is still checked here when it also carries a buffer.
                  if (item.IsPropertySetBuffer)
                  {
                    // Buffer properties are matched first by name; the buffer bytes are decoded
                    // only if the name fails.
                    if (item.PropertyName.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                    // If the buffer cannot be decoded as UTF-8 text, the exception is swallowed
                    // and the loop moves on to the next item.
                    try
                    {
                      if (Encoding.UTF8.GetString(item.Buffer).IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >=
                          0)
                      {
                        m_FilteredStreamList.Add(stream);
                        break;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                  }
                }
              }
            }
          }
          else
          {
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  if (item.IsPropertySet || item.IsPropertySetExtended)
                  {
                    // A stream matches if any token occurs in the name or the value. For example,
                    // tokens {"foo","bar"} match the value "xBARy".
                    if (IsInStringArray(item.PropertyName, m_FilterTokens) ||
                        IsInStringArray(item.PropertyValue, m_FilterTokens))
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                  }
                  if (item.IsPropertySetBuffer)
                  {
                    if (IsInStringArray(item.PropertyName, m_FilterTokens))
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                    try
                    {
                      string bufferText =
                        Encoding.UTF8.GetString(item.Buffer);
                      if (IsInStringArray(bufferText, m_FilterTokens))
                      {
                        m_FilteredStreamList.Add(stream);
                        break;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          // With no usable filter text, only the notable, mode and flag criteria of
          // FilterMatchNotableModeFlag decide which streams are included.
          foreach (XzwoStream stream in m_StreamList)
          {
            if (FilterMatchNotableModeFlag(stream))
              m_FilteredStreamList.Add(stream);
          }
        }
        // A single progress value of 100 is raised once the list is complete, and only if a
        // handler is attached.
        if (m_FilterProgressEventHandler != null)
          m_FilterProgressEventHandler(this, new StreamFilterEventArgs(100));
      }
      catch (ThreadAbortException ex)
      {
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(streamList);
      }
    }

    /// <summary>
    /// Works the same way as FilterThreadProperties, but matches only the Message text of message
    /// items. Property items are ignored.
    /// </summary>
    private void FilterThreadMessages()
    {
      List<XzwoStream> streamList = m_StreamList;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(streamList, ref lockTaken);
        if (m_FilteredStreamList == null)
          m_FilteredStreamList = new List<XzwoStream>();
        else
          m_FilteredStreamList.Clear();
        // Same gate as the other filter threads: an empty filter text or an empty token array
        // falls through to the unfiltered branch.
        if (!string.Empty.Equals(m_FilterText) && m_FilterTokens.Length != 0)
        {
          if (m_FilterTokens.Length == 1)
          {
            string filterToken = m_FilterTokens[0];
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  if (item.IsMessage)
                  {
                    if (item.Message.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                  }
                }
              }
            }
          }
          else
          {
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  if (item.IsMessage)
                  {
                    // Any token that occurs in the message, ignoring case, is enough to include
                    // the stream.
                    if (IsInStringArray(item.Message, m_FilterTokens))
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          foreach (XzwoStream stream in m_StreamList)
          {
            if (FilterMatchNotableModeFlag(stream))
              m_FilteredStreamList.Add(stream);
          }
        }
        if (m_FilterProgressEventHandler != null)
          m_FilterProgressEventHandler(this, new StreamFilterEventArgs(100));
      }
      catch (ThreadAbortException ex)
      {
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(streamList);
      }
    }

    /// <summary>
    /// Works like FilterThreadMessages, but searches the UTF-8 decoded Buffer attached to message
    /// items instead of the message text.
    /// </summary>
    private void FilterThreadBuffer()
    {
      List<XzwoStream> streamList = m_StreamList;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(streamList, ref lockTaken);
        if (m_FilteredStreamList == null)
          m_FilteredStreamList = new List<XzwoStream>();
        else
          m_FilteredStreamList.Clear();
        if (!string.Empty.Equals(m_FilterText) && m_FilterTokens.Length != 0)
        {
          if (m_FilterTokens.Length == 1)
          {
            string filterToken = m_FilterTokens[0];
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  // Message items with no buffer are skipped, so a stream whose messages carry no
                  // buffers never matches here.
                  if (item.IsMessage && item.Buffer != null)
                  {
                    try
                    {
                      // A buffer that fails to decode as UTF-8 is skipped without error.
                      if (Encoding.UTF8.GetString(item.Buffer).IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >=
                          0)
                      {
                        m_FilteredStreamList.Add(stream);
                        break;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                  }
                }
              }
            }
          }
          else
          {
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  if (item.IsMessage && item.Buffer != null)
                  {
                    try
                    {
                      string bufferText =
                        Encoding.UTF8.GetString(item.Buffer);
                      if (IsInStringArray(bufferText, m_FilterTokens))
                      {
                        m_FilteredStreamList.Add(stream);
                        break;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          foreach (XzwoStream stream in m_StreamList)
          {
            if (FilterMatchNotableModeFlag(stream))
              m_FilteredStreamList.Add(stream);
          }
        }
        if (m_FilterProgressEventHandler != null)
          m_FilterProgressEventHandler(this, new StreamFilterEventArgs(100));
      }
      catch (ThreadAbortException ex)
      {
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(streamList);
      }
    }

    /// <summary>
    /// Combines the property, message and buffer searches; a stream is kept if any one of its items
    /// matches in any of these places. Unlike FilterThreadProperties, the item kinds are tested as
    /// an else-if chain, so each item is checked under its first matching kind only.
    /// </summary>
    private void FilterThreadPropertiesMessagesBuffer()
    {
      List<XzwoStream> streamList = m_StreamList;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(streamList, ref lockTaken);
        if (m_FilteredStreamList == null)
          m_FilteredStreamList = new List<XzwoStream>();
        else
          m_FilteredStreamList.Clear();
        if (!string.Empty.Equals(m_FilterText) && m_FilterTokens.Length != 0)
        {
          if (m_FilterTokens.Length == 1)
          {
            string filterToken = m_FilterTokens[0];
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  // Here the value is tested before the name. Since the result is an OR, the order
                  // does not change which streams are added.
                  if (item.IsPropertySet || item.IsPropertySetExtended)
                  {
                    if (item.PropertyValue.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0 ||
                        item.PropertyName.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                  }
                  else if (item.IsPropertySetBuffer)
                  {
                    if (item.PropertyName.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                    try
                    {
                      if (Encoding.UTF8.GetString(item.Buffer).IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >=
                          0)
                      {
                        m_FilteredStreamList.Add(stream);
                        break;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                  }
                  else if (item.IsMessage)
                  {
                    // For message items the text is checked first; the attached buffer is decoded
                    // only if the text does not match.
                    if (item.Message.IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                    // Message buffers are optional, so they are only decoded when present.
                    if (item.Buffer != null)
                    {
                      try
                      {
                        if (Encoding.UTF8.GetString(item.Buffer).IndexOf(filterToken, StringComparison.OrdinalIgnoreCase) >=
                            0)
                        {
                          m_FilteredStreamList.Add(stream);
                          break;
                        }
                      }
                      catch (Exception ex)
                      {
                      }
                    }
                  }
                }
              }
            }
          }
          else
          {
            foreach (XzwoStream stream in m_StreamList)
            {
              if (FilterMatchNotableModeFlag(stream))
              {
                foreach (XzwoStreamItem item in stream.Items)
                {
                  if (item.IsPropertySet || item.IsPropertySetExtended)
                  {
                    // In multi-token mode any token in the name or the value selects the stream.
                    if (IsInStringArray(item.PropertyName, m_FilterTokens) ||
                        IsInStringArray(item.PropertyValue, m_FilterTokens))
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                  }
                  else if (item.IsPropertySetBuffer)
                  {
                    if (IsInStringArray(item.PropertyName, m_FilterTokens))
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                    try
                    {
                      string bufferText =
                        Encoding.UTF8.GetString(item.Buffer);
                      if (IsInStringArray(bufferText, m_FilterTokens))
                      {
                        m_FilteredStreamList.Add(stream);
                        break;
                      }
                    }
                    catch (Exception ex)
                    {
                    }
                  }
                  else if (item.IsMessage)
                  {
                    // Any token in the message text selects the stream; otherwise the buffer below
                    // is tried.
                    if (IsInStringArray(item.Message, m_FilterTokens))
                    {
                      m_FilteredStreamList.Add(stream);
                      break;
                    }
                    if (item.Buffer != null)
                    {
                      try
                      {
                        string bufferText =
                          Encoding.UTF8.GetString(item.Buffer);
                        if (IsInStringArray(bufferText, m_FilterTokens))
                        {
                          m_FilteredStreamList.Add(stream);
                          break;
                        }
                      }
                      catch (Exception ex)
                      {
                      }
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          // Fallback when there is no filter text: only FilterMatchNotableModeFlag decides.
          foreach (XzwoStream stream in m_StreamList)
          {
            if (FilterMatchNotableModeFlag(stream))
              m_FilteredStreamList.Add(stream);
          }
        }
        if (m_FilterProgressEventHandler != null)
          m_FilterProgressEventHandler(this, new StreamFilterEventArgs(100));
      }
      catch (ThreadAbortException ex)
      {
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(streamList);
      }
    }

    /// <summary>
    /// Rebuilds m_FilteredTransactionStreamList from m_TransactionStreamList under a lock on that
    /// list. A null filtered list means no filter is active, and m_TransactionStreamListChanged is
    /// raised whenever the visible set may have changed.
    /// </summary>
    private void ProcessTransactionFilter()
    {
      List<XzwoTransaction> transactionStreamList = m_TransactionStreamList;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(transactionStreamList, ref lockTaken);
        // When every criterion is at its default value, no filtering is needed.
        if (string.IsNullOrEmpty(m_FilterTransactionMethodOrResponseCode) && 
            m_FilterTransactionMode == TransactionFilterMode.All && 
            !m_FilterNotable &&
            !m_FilterWasNotable && 
            m_FilterStreamMode == StreamMode.Any && 
            m_FilterFlag == StreamFlag.None)
        {
          // The change flag is raised only when an existing filter is removed, so repeated calls
          // with no criteria do not force a refresh.
          if (m_FilteredTransactionStreamList != null)
          {
            m_FilteredTransactionStreamList = null;
            m_TransactionStreamListChanged = true;
          }
        }
        else
        {
          // From here on, every non-default criterion must pass; the nested ifs below act as a
          // logical AND.
          if (m_FilteredTransactionStreamList == null)
            m_FilteredTransactionStreamList = new List<XzwoTransaction>();
          else
            m_FilteredTransactionStreamList.Clear();
          foreach (XzwoTransaction transaction in m_TransactionStreamList)
          {
            // When neither notable option is set this passes. Otherwise the stream must be Notable
            // (if m_FilterNotable) or WasNotable (if m_FilterWasNotable); either one is enough.
            if (!m_FilterNotable && !m_FilterWasNotable || (m_FilterNotable && transaction.Stream.Notable ||
                                                            m_FilterWasNotable && transaction.Stream.WasNotable))
            {
              // NotClosed keeps streams that have not Ended and Closed keeps streams that have.
              // For example, with Closed, a transaction whose stream has not ended yet is left out
              // until StreamEnd adds it.
              if (m_FilterStreamMode == StreamMode.Any || m_FilterStreamMode == StreamMode.NotClosed && !transaction.Stream.Ended ||
                  m_FilterStreamMode == StreamMode.Closed && transaction.Stream.Ended)
              {
                // The flag test is a bitwise AND with the stream's flag, so it passes whenever
                // they share a bit.
                if (m_FilterFlag == StreamFlag.None || (m_FilterFlag & transaction.Stream.Flag) != 0)
                {
                  // Failed relies on transaction.Error, which StreamEnd sets when a transaction
                  // stream ends without a response code.
                  if (m_FilterTransactionMode == TransactionFilterMode.All || m_FilterTransactionMode == TransactionFilterMode.Server &&
                      !transaction.Client || m_FilterTransactionMode == TransactionFilterMode.Client && transaction.Client ||
                      m_FilterTransactionMode == TransactionFilterMode.Failed && transaction.Error)
                  {
                    // One text field matches either the request method or the response code, as a
                    // case-insensitive substring. For example, "INV" matches the method "INVITE".
                    if (string.IsNullOrEmpty(m_FilterTransactionMethodOrResponseCode) ||
                        transaction.RequestMethod.IndexOf(m_FilterTransactionMethodOrResponseCode, StringComparison.OrdinalIgnoreCase) >=
                        0 || transaction.ResponseCode.IndexOf(m_FilterTransactionMethodOrResponseCode, StringComparison.OrdinalIgnoreCase) >=
                        0)
                      m_FilteredTransactionStreamList.Add(transaction);
                  }
                }
              }
            }
          }
          // This is always raised after a rebuild, even when the result equals the previous list.
          m_TransactionStreamListChanged = true;
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(transactionStreamList);
      }
    }

    /// <summary>
    /// Rebuilds m_FilteredConfigObjectList under a lock on m_ConfigObjectList, using the same
    /// notable, mode and flag criteria as the transaction filter plus a type and a comment filter.
    /// A null filtered list means no filter is active. Unlike the transaction filter, it does not
    /// raise a change flag.
    /// </summary>
    private void ProcessConfigObjectFilter()
    {
      List<IConfigObject> configObjectList = m_ConfigObjectList;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(configObjectList, ref lockTaken);
        if (string.IsNullOrEmpty(m_FilterConfigObjectComment) && string.IsNullOrEmpty(m_FilterConfigObjectType) && 
            !m_FilterNotable && !m_FilterWasNotable && m_FilterStreamMode == StreamMode.Any && m_FilterFlag == StreamFlag.None)
        {
          // No criterion is active, so the filtered view is dropped.
          if (m_FilteredConfigObjectList != null)
            m_FilteredConfigObjectList = null;
        }
        else
        {
          if (m_FilteredConfigObjectList == null)
            m_FilteredConfigObjectList = new List<IConfigObject>();
          else
            m_FilteredConfigObjectList.Clear();
          foreach (XzwoConfigObject configObject in m_ConfigObjectList)
          {
            // Objects with a stream are tested against both the stream-based criteria and the
            // object criteria.
            if (configObject.Stream != null)
            {
              // All conditions must hold. The type must equal Sort exactly and is case-sensitive.
              // The comment filter is a case-insensitive substring, so an object with an empty
              // comment never matches a non-empty comment filter.
              if ((!m_FilterNotable && !m_FilterWasNotable || (m_FilterNotable && configObject.Stream.Notable ||
                                                               m_FilterWasNotable && configObject.Stream.WasNotable)) &&
                  (m_FilterStreamMode == StreamMode.Any || m_FilterStreamMode == StreamMode.NotClosed &&
                   !configObject.Stream.Ended || m_FilterStreamMode == StreamMode.Closed && configObject.Stream.Ended) &&
                  (m_FilterFlag == StreamFlag.None || (m_FilterFlag & configObject.Stream.Flag) != 0) &&
                  (string.IsNullOrEmpty(m_FilterConfigObjectType) || configObject.Sort.Equals(m_FilterConfigObjectType)) &&
                  (string.IsNullOrEmpty(m_FilterConfigObjectComment) || !string.IsNullOrEmpty(configObject.Comment) &&
                   configObject.Comment.IndexOf(m_FilterConfigObjectComment, StringComparison.OrdinalIgnoreCase) >= 0))
                m_FilteredConfigObjectList.Add(configObject);
            }
            else
            {
              // Objects without a stream can pass only when no stream-based criterion is active;
              // in that case only the type and comment filters decide.
              if (!m_FilterNotable && !m_FilterWasNotable && m_FilterStreamMode == StreamMode.Any &&
                  m_FilterFlag == StreamFlag.None && (string.IsNullOrEmpty(m_FilterConfigObjectType) ||
                                                      configObject.Sort.Equals(m_FilterConfigObjectType)) &&
                  (string.IsNullOrEmpty(m_FilterConfigObjectComment) || !string.IsNullOrEmpty(configObject.Comment) &&
                   configObject.Comment.IndexOf(m_FilterConfigObjectComment, StringComparison.OrdinalIgnoreCase) >= 0))
                m_FilteredConfigObjectList.Add(configObject);
            }
          }
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(configObjectList);
      }
    }

    /// <summary>
    /// Returns true as soon as any reference occurs in Text, ignoring case. An empty References
    /// array always gives false.
    /// </summary>
    private bool IsInStringArray(string Text, string[] References)
    {
      foreach (string stringComparison in References)
      {
        if (Text.IndexOf(stringComparison, StringComparison.OrdinalIgnoreCase) >= 0)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Reports whether any stream carries a flag set by the user; flags not marked IsFlagByUser are
    /// ignored.
    /// </summary>
    public bool HasStreamFlags()
    {
      foreach (XzwoStream stream in m_StreamList)
      {
        if (stream.Flag != StreamFlag.None && stream.IsFlagByUser)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Passes each user-set flag to the native wrapper, keyed by stream ID and name, with the flag
    /// translated to its configured color name. RestoreStreamFlag performs the reverse mapping.
    /// </summary>
    public void StoreStreamFlags(IntPtr Instance)
    {
      foreach (XzwoStream stream in m_StreamList)
      {
        if (stream.Flag != StreamFlag.None && stream.IsFlagByUser)
        {
          // Color stays null for any flag value not listed below, and such streams are skipped.
          string Color = null;
          switch (stream.Flag)
          {
            case StreamFlag.Green:
              Color = m_StreamFlagGreen;
              break;
            case StreamFlag.Red:
              Color = m_StreamFlagRed;
              break;
            case StreamFlag.Yellow:
              Color = m_StreamFlagYellow;
              break;
            case StreamFlag.Orange:
              Color = m_StreamFlagOrange;
              break;
            case StreamFlag.Pink:
              Color = m_StreamFlagPink;
              break;
            case StreamFlag.Purple:
              Color = m_StreamFlagPurple;
              break;
            case StreamFlag.Blue:
              Color = m_StreamFlagBlue;
              break;
            case StreamFlag.Black:
              Color = m_StreamFlagBlack;
              break;
          }
          if (Color != null)
            NativeCode.Wrapper.SetStreamFlag(Instance, stream.ID, stream.Name, Color);
        }
      }
    }

    /// <summary>
    /// Translates a stored color name back to a flag and queues it so that StreamBegin can apply it
    /// to a later stream with this ID and name. A name matching no configured color still queues an
    /// entry with StreamFlag.None.
    /// </summary>
    public void RestoreStreamFlag(uint StreamId, string StreamName, string FlagName)
    {
      StreamFlag flag = StreamFlag.None;
      // The comparison is an exact, case-sensitive Equals against the configured names; the first
      // one that matches wins.
      if (FlagName.Equals(m_StreamFlagGreen))
        flag = StreamFlag.Green;
      else if (FlagName.Equals(m_StreamFlagRed))
        flag = StreamFlag.Red;
      else if (FlagName.Equals(m_StreamFlagYellow))
        flag = StreamFlag.Yellow;
      else if (FlagName.Equals(m_StreamFlagOrange))
        flag = StreamFlag.Orange;
      else if (FlagName.Equals(m_StreamFlagPink))
        flag = StreamFlag.Pink;
      else if (FlagName.Equals(m_StreamFlagPurple))
        flag = StreamFlag.Purple;
      else if (FlagName.Equals(m_StreamFlagBlue))
        flag = StreamFlag.Blue;
      else if (FlagName.Equals(m_StreamFlagBlack))
        flag = StreamFlag.Black;
      // Unused keys are passed as null or zero; how they take part in matching is decided by
      // StreamFilterFlag.Match.
      m_StreamFilterFlagList.Add(new StreamFilterFlag(null, StreamId, StreamName, 0UL, flag));
    }

    /// <summary>
    /// Queues a flag keyed only by the stream's unique identifier, for StreamBegin to consume.
    /// </summary>
    public void RestoreStreamFlag(string UniqueIdentifier, StreamFlag Flag)
    {
      m_StreamFilterFlagList.Add(new StreamFilterFlag(UniqueIdentifier, 0U, null, 0UL, Flag));
    }

    /// <summary>
    /// Queues a flag keyed by name, index and timestamp, with no unique identifier.
    /// </summary>
    public void RestoreStreamFlag(string Name, uint Index, ulong Timestamp, StreamFlag Flag)
    {
      m_StreamFilterFlagList.Add(new StreamFilterFlag(null, Index, Name, Timestamp, Flag));
    }

    /// <summary>
    /// Returns a new list on every call, holding streams with a user-set flag, in m_StreamList
    /// order.
    /// </summary>
    public List<IStream> GetUserStreamFlags()
    {
      List<IStream> UserStreams = new List<IStream>();
      foreach (XzwoStream stream in m_StreamList)
      {
        if (stream.Flag != StreamFlag.None && stream.IsFlagByUser)
          UserStreams.Add(stream);
      }
      return UserStreams;
    }

    /// <summary>
    /// Builds a flat list of hierarchy items rooted at Base, which is added at depth 0, with
    /// descendants starting at depth 1. If Base is not an XzwoStream, an empty list is returned.
    /// SpecialStreamHandling is in/out: on return it is true only if Base matched one of the known
    /// session names and a dedicated builder was used.
    /// </summary>
    public List<IStreamHierarchyItem> GetStreamHierarchy(IStream Base, ref bool SpecialStreamHandling, bool SeparateStackAndSession, bool OnlyOnce, int MaxResults, int MaxDepth, ref bool Interrupt)
    {
      List<IStreamHierarchyItem> Items = new List<IStreamHierarchyItem>();
      XzwoStream baseStream = Base as XzwoStream;
      if (baseStream != null)
      {
        IStreamHierarchyItem BaseItem = new StreamHierarchyItem(Base, 0, true);
        Items.Add(BaseItem);
        string SessionQualifier = null;
        List<IStream> BaseList = new List<IStream>();
        BaseList.Add(Base);
        // Each recognised session stream name has its own hierarchy builder; an unknown name
        // clears the flag and falls through to the generic sink walk below.
        if (SpecialStreamHandling)
        {
          if (Base.Name.Equals(m_SessionBaseStreamName))
            baseStream.GetTelRtSessionStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_SessionEstablishBaseStreamName))
            baseStream.GetTelRtSessionEstablishStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_TelSessionStreamName))
            baseStream.GetTelSessionStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_TelSipSessionStreamName))
            baseStream.GetTelSipSessionStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_SipUaSessionStreamName))
            baseStream.GetSipUaSessionStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_SipUaDialogStreamName))
            baseStream.GetSipDiSessionStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_TelUcmaSessionStreamName))
            baseStream.GetTelUcmaSessionStreamHierarchy(Items, 1);
          else if (Base.Name.Equals(m_MnsSessionStreamName))
            baseStream.GetMnsSessionStreamHierarchy(Items, 1);
          else
            SpecialStreamHandling = false;
        }
        if (!SpecialStreamHandling)
        {
          // A session or dialog stream looks for related STACK streams, and a stack stream looks
          // for SESSION streams. Any other name gets no qualifier.
          if (SeparateStackAndSession)
          {
            if (Base.Name.EndsWith("_SESSION") || Base.Name.EndsWith("_DIALOG"))
              SessionQualifier = "STACK";
            else if (Base.Name.EndsWith("_STACK"))
              SessionQualifier = "SESSION";
          }
          // MaxResults, MaxDepth and Interrupt are passed through to bound the walk; BaseList
          // starts with Base itself.
          if (!string.IsNullOrEmpty(SessionQualifier))
            baseStream.GetSinkStreamHierarchy(BaseList, Items, 1, OnlyOnce, SessionQualifier, MaxResults, MaxDepth, ref Interrupt);
          else
            baseStream.GetSinkStreamHierarchy(BaseList, Items, 1, OnlyOnce, MaxResults, MaxDepth, ref Interrupt);
        }
      }
      return Items;
    }

    /// <summary>
    /// Registers a newly opened stream and returns it; it may instead reopen an earlier one. It
    /// assigns order ids, applies display names and queued flags, adds the stream to the filtered
    /// view when it qualifies, and sorts it into the sig session, config object or transaction
    /// lists by name.
    /// </summary>
    public IStream StreamBegin(ulong Timestamp, uint ID, string Name, string UniqueStreamIdentifier)
    {
      // In marked mode, a stream that ended but is opened again with the same ID, name and
      // non-empty unique identifier is reopened and returned instead of being created again. This
      // works because StreamEnd leaves ended streams in m_ActiveStreamArray.
      if (m_Marked && ID < 500000U && m_ActiveStreamArray[(int) ID] != null &&
          m_ActiveStreamArray[(int) ID].Name.Equals(Name) &&
          (!string.IsNullOrEmpty(m_ActiveStreamArray[(int) ID].UniqueIdentifier) &&
           m_ActiveStreamArray[(int) ID].UniqueIdentifier.Equals(UniqueStreamIdentifier)) &&
          m_ActiveStreamArray[(int) ID].Ended)
      {
        m_ActiveStreamArray[(int) ID].Reopen();
        return m_ActiveStreamArray[(int) ID];
      }
      string DisplayName = null;
      string GroupContext = null;
      // The first StreamNameInfo whose MatchName accepts the name supplies the display name and
      // group context; if none matches, both stay null.
      foreach (StreamNameInfo nameInfo in m_StreamNameInfoList)
      {
        if (nameInfo.MatchName(Name))
        {
          DisplayName = nameInfo.DisplayName;
          GroupContext = nameInfo.GroupContext;
          break;
        }
      }
      // m_NextOrderId is advanced once for the stream and once more for each item, so order ids
      // keep increasing across streams and items.
      XzwoStream newStream = new XzwoStream(Timestamp, m_NextOrderId++, ID, Name, DisplayName, GroupContext,
        UniqueStreamIdentifier);
      if (!string.IsNullOrEmpty(UniqueStreamIdentifier))
        newStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, "streamIdentifier", UniqueStreamIdentifier, false));
      // The lock on m_StreamList also covers the flag queue, the active stream tables and the
      // filtered list, because the filter threads hold the same lock while they rebuild.
      lock (m_StreamList)
      {
        if (m_StreamFilterFlagList.Count != 0)
        {
          foreach (StreamFilterFlag streamFilterFlag in m_StreamFilterFlagList)
          {
            // Only the first queued flag that matches is applied. It is consumed, and the
            // immediate break stops the enumerator from advancing over the modified list.
            if (streamFilterFlag.Match(UniqueStreamIdentifier, ID, Name, Timestamp))
            {
              newStream.Flag = streamFilterFlag.Flag;
              m_StreamFilterFlagList.Remove(streamFilterFlag);
              break;
            }
          }
        }
        // IDs inside the array bounds are found by direct index; larger IDs go to
        // m_ActiveStreamList, which StreamEnd searches.
        if (ID < m_ActiveStreamArray.Length)
          m_ActiveStreamArray[(int) ID] = newStream;
        else
          m_ActiveStreamList.Add(newStream);
        m_StreamList.Add(newStream);
        // A new stream joins an active filtered view only when no notable or flag filter is set
        // and the mode is not Closed, because a new stream is still open. Its name must also
        // contain a filter token, unless there are no tokens.
        if (m_FilteredStreamList != null && !m_FilterNotable && !m_FilterWasNotable &&
            (m_FilterFlag == StreamFlag.None && m_FilterStreamMode != StreamMode.Closed) &&
            (m_FilterTokens == null || IsInStringArray(Name, m_FilterTokens)))
          m_FilteredStreamList.Add(newStream);
      }
      if (Name.Equals(m_TelSipSessionStreamName) || Name.Equals(m_SipUaSessionStreamName) ||
          (Name.Equals(m_SipUaDialogProposalStreamName) || Name.Equals(m_CapicSessionStreamName)) ||
          (Name.Equals(m_CapicSessionProposalStreamName) || Name.Equals(m_TelUcmaSessionStreamName)) ||
          (Name.Equals(m_TelUcmaSessionProposalStreamName) || Name.Equals(m_TelWebRtcSessionStreamName)) ||
          (Name.Equals(m_TelWebRtcSessionProposalStreamName) || Name.Equals(m_SessionBaseStreamName)) ||
          (Name.Equals(m_SessionEstablishBaseStreamName) || Name.Equals(m_SippxDialogStreamName) ||
           (Name.Equals(m_TelTeamsSiteSessionStreamName) || Name.Equals(m_SscaNativeCallStreamName))) ||
          Name.Equals(m_SipDiDialogStreamName))
      {
        // Index tracks the position in the pending list so that the entry can be removed by
        // RemoveAt.
        int Index = 0;
        newStream.IsSigSession = true;
        foreach (IStream stream in m_PendingSigSessionList)
        {
          // An earlier pending entry with the same ID and create time is replaced, so the pending
          // list holds each session once; the break comes before the list is enumerated again.
          if (stream.ID == newStream.ID && stream.CreateTime == newStream.CreateTime)
          {
            m_PendingSigSessionList.RemoveAt(Index);
            break;
          }
          ++Index;
        }
        m_PendingSigSessionList.Add(newStream);
      }
      else if (Name.Equals(m_CsObjectRecordStreamName))
      {
        newStream.IsConfigObject = true;
        m_ConfigObjectPendingStreamList.Add(newStream);
      }
      // This check is separate from the else-if chain above, so a transaction name can also be
      // marked as a transaction.
      if (Name.Equals(m_SipTaClientTransactionStreamName) || Name.Equals(m_SipTaServerTransactionStreamName))
      {
        newStream.IsTransaction = true;
        lock (m_TransactionStreamList)
        {
          // The first argument is true for client transactions; ProcessTransactionFilter uses it
          // for the Client and Server modes.
          m_TransactionStreamList.Add(new XzwoTransaction(Name.Equals(m_SipTaClientTransactionStreamName), newStream));
          m_TransactionStreamListChanged = true;
        }
      }
      return newStream;
    }

    /// <summary>
    /// Marks the stream with this ID as ended and updates the filtered stream, config object and
    /// transaction views to match. Returns null if no active stream has this ID.
    /// </summary>
    public IStream StreamEnd(ulong Timestamp, uint ID)
    {
      XzwoStream xStream = null;
      // Array slots are read but not cleared, so StreamBegin can later reopen the ended stream;
      // streams in the overflow list are removed once found.
      if (ID < m_ActiveStreamArray.Length)
      {
        xStream = m_ActiveStreamArray[(int) ID];
      }
      else
      {
        int num = 0;
        foreach (XzwoStream activeStream in m_ActiveStreamList)
        {
          if (activeStream.ID == ID)
          {
            xStream = activeStream;
            m_ActiveStreamList.RemoveAt(num);
            break;
          }
          ++num;
        }
      }
      if (xStream != null)
      {
        // Ending also takes an order id, so the end event is ordered among stream items.
        xStream.OnEnded(Timestamp, m_NextOrderId++);
        // The lock covers only the filtered list update that follows.
        lock (m_StreamList)
        if (m_FilteredStreamList != null)
        {
          // NotClosed views drop the stream now that it has ended, and Closed views gain it; with
          // Any mode nothing changes.
          if (m_FilterStreamMode == StreamMode.NotClosed)
          {
            if (m_FilteredStreamList.Contains(xStream))
              m_FilteredStreamList.Remove(xStream);
          }
          else if (m_FilterStreamMode == StreamMode.Closed && !m_FilteredStreamList.Contains(xStream))
            m_FilteredStreamList.Add(xStream);
        }
        // Every config object tied to this stream is closed, not only the first, and the change
        // flag is raised for each one.
        if (xStream.IsConfigObject)
        {
          lock (m_ConfigObjectList)
          {
            foreach (XzwoConfigObject configObject in m_ConfigObjectList)
            {
              if (configObject.MatchObjectStream(xStream))
              {
                configObject.CloseObjectStream(xStream, Timestamp);
                m_ConfigObjectListChanged = true;
              }
            }
          }
        }
        // Ending a config instance can change its Closed or NotClosed status, so the config filter
        // is rebuilt, but only when a filter exists and the stream mode is not Any.
        if (xStream.IsConfigInstance && m_FilteredConfigObjectList != null && m_FilterStreamMode != StreamMode.Any)
          this.ProcessConfigObjectFilter();
        if (xStream.IsTransaction)
        {
          lock (m_TransactionStreamList)
          {
            foreach (XzwoTransaction transactionStream in m_TransactionStreamList)
            {
              if (transactionStream.Stream == xStream)
              {
                // A transaction that ends without a response code is marked as failed, which the
                // Failed transaction filter mode relies on.
                if (string.IsNullOrEmpty(transactionStream.ResponseCode))
                  transactionStream.Error = true;
                if (m_FilteredTransactionStreamList != null)
                {
                  if (m_FilterStreamMode == StreamMode.NotClosed)
                  {
                    if (m_FilteredTransactionStreamList.Contains(transactionStream))
                      m_FilteredTransactionStreamList.Remove(transactionStream);
                  }
                  else if (m_FilterStreamMode == StreamMode.Closed && !m_FilteredTransactionStreamList.Contains(transactionStream))
                    m_FilteredTransactionStreamList.Add(transactionStream);
                }
                // Each stream has at most one transaction entry, so the search stops at the first
                // match.
                break;
              }
            }
          }
        }
      }
      // m_LastTimestamp only moves forward. It is updated even when no stream was found for this
      // ID.
      if (Timestamp > m_LastTimestamp)
        m_LastTimestamp = Timestamp;
      return xStream;
    }
  }
}
