using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Resources;
using ralroRel.Properties;
using CustomControls;
using static ralroRel.Streams;

namespace ralroRel
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Gibt die aktuelle Anwendungseinstellung als Xml-String zurück
		/// </summary>
		private string GetUserSettingsToXml(bool bFlags, bool bTabs)
		{
			// Any exception below is swallowed, and whatever text reached the writer by then is
			// returned.
			TextWriter textWriter = new CustomControls.Utf8StringWriter();
			try
			{
				List<IStream> userFlags = m_Streams.GetUserStreamFlags(); // alle "geflaggten" Streams

				XmlWriter xmlWriter = XmlWriter.Create(textWriter);
				xmlWriter.WriteStartDocument();

				xmlWriter.WriteStartElement(Resources.XmlNodeUserSettings);

				// The Flags element is written even when bFlags is false, so the reader always
				// finds the same element path; an empty element just restores no flags.
				xmlWriter.WriteStartElement(Resources.XmlNodeFlags);
				if (bFlags)
				{
					foreach (IStream stream in userFlags)
					{
						xmlWriter.WriteStartElement(Resources.XmlNodeFlag);

						/*
						 * Alle Streams in der Fileliste besitzen nun einen eindeutige Stream-Identifier auf Basis von
						 * Capture-ID, Capture-Time und Stream-ID, so, dass dieser zur eindeutigen Identifizierung gespeichert werden kann.
						 * 
						 * Daher wird bei der Markierung der Streams eben der eindeutge Stream-Identifier genutzt, um den Flag
						 * zu setzen.
						 * 
						 * Der Code unten stellt sicher, dass eine Rückwärtskompatibilität mit acntraceview und alten anyTA-Versionen
						 * gegeben ist.
						 */
						if (!string.IsNullOrEmpty(stream.UniqueIdentifier))
						{
							// A non-empty identifier takes precedence. The name, index and
							// timestamp triple is written only for streams without one, and the
							// reader handles these two forms the same way.
							xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamIdentifier, stream.UniqueIdentifier);
						}
						else
						{
							xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamName, stream.Name);								// Stream-Name
							xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamIndex, stream.ID.ToString());								// Stream-Index
							// The reader parses this with Convert.ToUInt64 and skips the flag if
							// the text is not a plain unsigned integer.
							xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamCreateTimestamp, stream.CreateTime.ToString());				// Stream erstell Zeit
						}
						// The enum name is written here and read back with Enum.Parse, so renaming
						// a StreamFlag member makes older files fail to load.
						xmlWriter.WriteAttributeString(Resources.XmlAttributeFlagColor, stream.Flag.ToString());										// Flag
						xmlWriter.WriteEndElement();
					}
				}
				xmlWriter.WriteEndElement(); // Flags

				xmlWriter.WriteStartElement(Resources.XmlNodeTabs);
				// The view mode is always written, but the reader applies it only when at least
				// one child element follows under Tabs.
				xmlWriter.WriteAttributeString(Resources.XmlAttributeViewMode, m_ActiveViewMode.ToString());
				if (bTabs)
				{
					// Creator-Tabs aller geöffneten Tabs, die auf einen Streams verweisen
					foreach (ExpertTabPage page in ExpertResultTab.TabPages)
					{
						// Diese Creator-Tabs sollen nur gespeichert werden, wenn andere Datenpunkte vorhanden sind, die relativ zu einem Stream
						// angezeigt werden. Ansonsten macht das Speichern keinen Sinn.
						if (page.Streams != null)
						{
							xmlWriter.WriteStartElement(Resources.XmlNodeTab);
							// This writes bool.ToString(), "True" or "False". The reader compares
							// against true.ToString(), so both sides must keep that form.
							xmlWriter.WriteAttributeString(Resources.XmlAttributeTabActive, ExpertResultTab.IsActivePage(page).ToString());
							xmlWriter.WriteAttributeString(Resources.XmlAttributeResultViewMode, page.ActiveResultViewMode.ToString());
							xmlWriter.WriteAttributeString(Resources.XmlAttributeSipMessageFlowSelectedIndex, page.SipMessageFlowSelectedIndex.ToString());
							xmlWriter.WriteAttributeString(Resources.XmlAttributeMediaSelectedIndex, page.MediaSelectedIndex.ToString());
							xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamsSelectedIndex, page.StreamsSelectedIndex.ToString());
							xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamsDetailsTabIndex, page.StreamsSelectedDetailsTabIndex.ToString());

							xmlWriter.WriteStartElement(Resources.XmlNodeStreams);
							foreach (IStream stream in page.Streams)
							{
								xmlWriter.WriteStartElement(Resources.XmlNodeStream);
								// Tab streams are stored only by unique identifier, with no
								// fallback. A stream without one cannot be found again on load.
								xmlWriter.WriteAttributeString(Resources.XmlAttributeStreamIdentifier, stream.UniqueIdentifier);
								xmlWriter.WriteEndElement();
							}
							xmlWriter.WriteEndElement();
							
							xmlWriter.WriteEndElement();
						}
					}
				}
				xmlWriter.WriteEndElement(); // Tabs

				xmlWriter.WriteEndElement(); // UserSettings

				xmlWriter.WriteEndDocument();
				xmlWriter.Close();
			}
			catch
			{ }

			return textWriter.ToString();
		}

		/// <summary>
		/// Stellt die Anwendungseinstellungen anhand der Xml-Daten wieder her
		/// </summary>
		private void RestoreUserStreamFlagsFromXml(string XmlData)
		{
			if (string.IsNullOrEmpty(XmlData))
				return;

			XmlDocument document = new XmlDocument();
			// No resolver is set, so external DTDs and entities are not fetched while loading.
			document.XmlResolver = null;
			try
			{
				document.LoadXml(XmlData);

				/*
				 * Flags:
				 */

				XmlNode xnUserFlags = document.DocumentElement.SelectSingleNode("/" + Resources.XmlNodeUserSettings + "/" + Resources.XmlNodeFlags);
				// If the Flags element is missing, SelectSingleNode returns null and the outer
				// catch ends the restore with nothing applied.
				if (xnUserFlags.HasChildNodes)
				{
					foreach (XmlNode xnUserFlag in xnUserFlags.ChildNodes)
					{
						// Entries without a colour attribute are skipped.
						if (xnUserFlag.Attributes[Resources.XmlAttributeFlagColor] != null)
						{
							// An unknown colour name throws ArgumentException. The outer catch
							// then stops restoring this flag and all flags after it.
							StreamFlag color = (StreamFlag)Enum.Parse(typeof(StreamFlag), xnUserFlag.Attributes[Resources.XmlAttributeFlagColor].InnerText);
							
							/*
							 * Alle Streams in der Fileliste besitzen nun einen eindeutige Stream-Identifier auf Basis von
							 * Capture-ID, Capture-Time und Stream-ID, so, dass dieser zur eindeutigen Identifizierung gespeichert werden kann.
							 * 
							 * Daher wird bei der Markierung der Streams eben der eindeutge Stream-Identifier genutzt, um den Flag
							 * zu setzen.
							 * 
							 * Der Code unten stellt sicher, dass eine Rückwärtskompatibilität mit acntraceview und alten anyTA-Versionen
							 * gegeben ist.
							 */
							if (xnUserFlag.Attributes[Resources.XmlAttributeStreamIdentifier] != null)
							{
								string UniqueIdentifier = xnUserFlag.Attributes[Resources.XmlAttributeStreamIdentifier].InnerText;
								m_Streams.RestoreStreamFlag(UniqueIdentifier, color);
							}
							else if (xnUserFlag.Attributes[Resources.XmlAttributeStreamName] != null && xnUserFlag.Attributes[Resources.XmlAttributeStreamIndex] != null
								&& xnUserFlag.Attributes[Resources.XmlAttributeStreamCreateTimestamp] != null )
							{
								string StreamName = xnUserFlag.Attributes[Resources.XmlAttributeStreamName].InnerText;
								try
								{
									// Bad numbers are caught here, so only this one flag is lost.
									uint StreamIndex = Convert.ToUInt32(xnUserFlag.Attributes[Resources.XmlAttributeStreamIndex].InnerText);
									ulong StreamCreateTimestamp = Convert.ToUInt64(xnUserFlag.Attributes[Resources.XmlAttributeStreamCreateTimestamp].InnerText);
									m_Streams.RestoreStreamFlag(StreamName, StreamIndex, StreamCreateTimestamp, color);
								}
								catch (FormatException)
								{
								}
								catch (OverflowException)
								{
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{ }
		}
		
		/// <summary>
		/// Stellt die Anwendungseinstellungen anhand der Xml-Daten wieder her
		/// </summary>
		private void RestoreUserTabsFromXml(string XmlData)
		{
			if (string.IsNullOrEmpty(XmlData))
				return;

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			try
			{
				document.LoadXml(XmlData);

				// Ansicht wiederherstellen
				XmlNode xnTabs = document.DocumentElement.SelectSingleNode("/" + Resources.XmlNodeUserSettings + "/" + Resources.XmlNodeTabs);
				// This only checks for child nodes, so a file that saved no tabs also leaves the
				// view mode unchanged.
				if (xnTabs.HasChildNodes)
				{
					if (xnTabs.Attributes[Resources.XmlAttributeViewMode] != null)
					{
						// An unknown view-mode name throws and aborts the whole method, so no tabs
						// are restored either. Values missing from the switch leave the view
						// unchanged.
						switch ((ViewMode)Enum.Parse(typeof(ViewMode), xnTabs.Attributes[Resources.XmlAttributeViewMode].InnerText))
						{
							case ViewMode.System:
							{
								OnViewSystemInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Registrations:
							{
								OnViewRegistrationInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.MessageWaiting:
							{
								OnViewMessageWaitingInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Failures:
							{
								OnViewFailuresInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Sessions:
							{
								OnViewSessionInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Details:
							{
								OnViewDetailsInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Objects:
							{
								OnViewObjectsInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Transactions:
							{
								OnViewTransactionssInformation(this, EventArgs.Empty);
								break;
							}
							case ViewMode.Streams:
							{
								OnViewStreamsInformation(this, EventArgs.Empty);
								break;
							}
						}
					}
				}
				
				// Tabs wiederherstellen
				if (xnTabs.HasChildNodes)
				{
					ExpertTabPage activePage = null;

					foreach (XmlNode xnTab in xnTabs.ChildNodes)
					{
						// A tab is restored only if it has child nodes and a result view mode.
						// Other child elements are ignored.
						if (xnTab.Name.Equals(Resources.XmlNodeTab) &&
							xnTab.HasChildNodes && xnTab.Attributes[Resources.XmlAttributeResultViewMode] != null)
						{	
							List<IStream> streams = new List<IStream>();
							ResultViewMode ActiveViewMode = (ResultViewMode)Enum.Parse(typeof(ResultViewMode), xnTab.Attributes[Resources.XmlAttributeResultViewMode].InnerText);
							switch (ActiveViewMode)
							{
								case ResultViewMode.SIPMessageFlow:
								{
									OnResultViewSipMessageFlow(this, EventArgs.Empty);
									break;
								}
								case ResultViewMode.SIPMessageDetails:
								{
									OnResultViewSipMessageDetails(this, EventArgs.Empty);
									break;
								}
								case ResultViewMode.RTPPackets:
								{
									OnResultViewRtpPackets(this, EventArgs.Empty);
									break;
								}
								case ResultViewMode.Audio:
								{
									OnResultViewAudio(this, EventArgs.Empty);
									break;
								}
								case ResultViewMode.StreamDetails:
								{
									OnResultViewStreams(this, EventArgs.Empty);
									break;
								}
							}
							
							// Streams im Tab ermitteln
							XmlNode xnStreams = xnTab.SelectSingleNode(Resources.XmlNodeStreams);
							if (xnStreams != null && xnStreams.HasChildNodes)
							{
								// Identifiers that no longer match a loaded stream are dropped
								// silently. If none match, no tab is created for this entry.
								foreach (XmlNode xnStream in xnStreams)
								{
									if (xnStream.Name.Equals(Resources.XmlNodeStream) && xnStream.Attributes[Resources.XmlAttributeStreamIdentifier] != null)
									{
										IStream ist = m_Streams.GetStream(xnStream.Attributes[Resources.XmlAttributeStreamIdentifier].InnerText);
										if (ist != null)
											streams.Add(ist);
									}
								}
							}

							// Tab erzeugen
							if (streams.Count > 0)
							{
								// If the form holds only one page and that page has no streams, it
								// is reused instead of adding a second tab.
								if ((ExpertResultTab.TabPages.Count == 1 && (ExpertResultTab.TabPages[0].Streams == null || ExpertResultTab.TabPages[0].Streams.Count == 0)))
								{
									ExpertResultTab.Streams = streams;
									ExpertResultTab.ActiveResultViewMode = ActiveViewMode;
								}
								else
								{
									ExpertResultTab.CreateNewTab(streams, ActiveViewMode);
								}

								// Fokusierten Eintrag in den Tabs setzen
								int newViewIndex = ExpertResultTab.TabPages.Count - 1;
								ExpertTabPage newViewPage = ExpertResultTab.TabPages[newViewIndex];

								if (xnTab.Attributes[Resources.XmlAttributeSipMessageFlowSelectedIndex] != null)
								{
									// Each index is parsed in its own try block, so one bad value
									// does not prevent the others from being set.
									try
									{
										// Workaround: Der Titel des Tabs verschwindet, wenn SelectedIndex gesetzt wird (MR), wenn die
										// ActiveViewMode-Eigenschaft nicht auf SIPMessageFlow steht. Verdacht besteht darin, dass der Positionswert aktiver ist
										// als der SelectedIndex in DataGridView-Objekt, das wiederum aufgrund der virtuellen Implementierung leer ist.
										// Es existieren somit mehr Zeilen als zur Indizierung vorhanden sind: Console hängt.
										// Durch die kurzzeitge Anpassung von ActiveViewMode wird MR initialisiert und zudem auch der Eintrag im Tab korrekt dargestellt.
										if (newViewPage.ActiveResultViewMode != ResultViewMode.SIPMessageFlow)
										{
											newViewPage.ActiveResultViewMode = ResultViewMode.SIPMessageFlow;
											newViewPage.SipMessageFlowSelectedIndex = Convert.ToInt32(xnTab.Attributes[Resources.XmlAttributeSipMessageFlowSelectedIndex].InnerText);
											newViewPage.ActiveResultViewMode = ActiveViewMode;
										}
										else
										{
											newViewPage.SipMessageFlowSelectedIndex = Convert.ToInt32(xnTab.Attributes[Resources.XmlAttributeSipMessageFlowSelectedIndex].InnerText);
										}
									}
									catch
									{ }
								}

								if (xnTab.Attributes[Resources.XmlAttributeMediaSelectedIndex] != null)
								{
									try
									{
										newViewPage.MediaSelectedIndex = Convert.ToInt32(xnTab.Attributes[Resources.XmlAttributeMediaSelectedIndex].InnerText);
									}
									catch
									{ }
								}

								if (xnTab.Attributes[Resources.XmlAttributeStreamsSelectedIndex] != null)
								{
									try
									{
										newViewPage.StreamsSelectedIndex = Convert.ToInt32(xnTab.Attributes[Resources.XmlAttributeStreamsSelectedIndex].InnerText);
									}
									catch
									{ }
								}

								if (xnTab.Attributes[Resources.XmlAttributeStreamsDetailsTabIndex] != null)
								{
									try
									{
										newViewPage.StreamsSelectedDetailsTabIndex = Convert.ToInt32(xnTab.Attributes[Resources.XmlAttributeStreamsDetailsTabIndex].InnerText);
									}
									catch
									{ }
								}

								if (xnTab.Attributes[Resources.XmlAttributeTabActive] != null)
								{
									// If several saved tabs are marked active, the last one wins.
									if (xnTab.Attributes[Resources.XmlAttributeTabActive].InnerText.Equals(true.ToString()))
									{
										activePage = newViewPage;
									}
								}
							}
						}
					}

					// The active page is set only after all tabs exist, because creating a tab may
					// change which page is active.
					if (activePage != null)
					{
						ExpertResultTab.SetActivePage(activePage);
					}
				}
			}
			catch (Exception)
			{ }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
