/*
 * Supplies background colours for list rows. SIP message, SIP session and RTP stream ids map onto
 * one shared palette, offset by two, with ids 0 and 1 kept for the incoming and outgoing direction
 * colours. BackColorStream picks the first palette colour not already in a caller's list. The
 * static fields are never reassigned here, so the same id always yields the same colour, and ids
 * past the palette end fall back to white.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CustomControls
{
    internal static class Colors
    {
        #region Variables
        static Color s_SipSessionIncoming = Color.Azure;
        static Color s_SipSessionOutgoing = Color.LemonChiffon;
        static Color s_RtpIncoming = Color.Azure;
        static Color s_RtpOutgoing = Color.LemonChiffon;
        /// <summary>
        /// The lookup methods index this palette at id minus two, and BackColorStream scans it in
        /// order, so reordering it changes every colour that gets assigned.
        /// </summary>
        static Color[] s_FixedBackColors = new Color[] { Color.MistyRose, Color.LemonChiffon, Color.PaleGreen,
                                                         Color.BurlyWood, Color.Pink, Color.Plum, Color.Wheat,
                                                         Color.LightCoral, Color.LightCyan,
                                                         Color.LightGoldenrodYellow, Color.LightGray, Color.LightGreen, Color.LightPink,
                                                         Color.LightSalmon, Color.LightSeaGreen, Color.LightSkyBlue, Color.LightSlateGray,
                                                         Color.LightSteelBlue, Color.LightYellow, Color.AliceBlue, Color.AntiqueWhite,
                                                         Color.Aqua, Color.Aquamarine, Color.Beige, Color.Bisque, Color.Coral, Color.CornflowerBlue,
                                                         Color.Cornsilk, Color.Crimson, Color.Cyan, Color.Fuchsia, Color.Ivory, Color.Khaki,
                                                         Color.Lime, Color.LimeGreen, Color.Linen, Color.MediumAquamarine, Color.MediumBlue,
                                                         Color.MediumOrchid, Color.MediumPurple, Color.MediumSeaGreen, Color.MediumSlateBlue,
                                                         Color.MediumSpringGreen, Color.MediumTurquoise, Color.MediumVioletRed, Color.MidnightBlue,
                                                         Color.MintCream};
        #endregion

        /// <summary>
        /// Index is ignored, so every session row is white.
        /// </summary>
        public static Color BackColorSession(int Index)
        {
            return Color.White;
        }

        public static Color BackColorSipDetails(int MessageId)
        {
            Color color;

            // Example: MessageId 4 gives s_FixedBackColors[2], which is PaleGreen. An id past the
            // palette end gives white.
            if (MessageId == 0) // Incoming message
            {
                color = s_SipSessionIncoming;
            }
            else if (MessageId == 1) // Outgoing message
            {
                color = s_SipSessionOutgoing;
            }
            else if (MessageId - 2 < s_FixedBackColors.Length)
            {
                color = s_FixedBackColors[MessageId - 2];
            }
            else
            {
                color = Color.White;
            }

            return color;
        }

        public static Color BackColorSipSession(int MessageId)
        {
            Color color;

            // Unlike BackColorSipDetails, ids 0 and 1 get white here. Only ids from 2 up share the
            // palette colour with their message rows.
            if (MessageId < 2 || MessageId - 2 >= s_FixedBackColors.Length)
            {
                color = Color.White;
            }
            else
            {
                color = s_FixedBackColors[MessageId - 2];
            }

            return color;
        }

        public static Color BackColorRtpStream(int Index, bool bIncoming)
        {
            Color color;

            if (Index == 0)
            {
                // A stream's outgoing side is the base colour darkened by 10 per channel, so Azure
                // (240,255,255) becomes (230,245,245).
                if (bIncoming == false)
                {
                    color = Color.FromArgb(s_RtpIncoming.A, s_RtpIncoming.R - 10, s_RtpIncoming.G - 10, s_RtpIncoming.B - 10);
                }
                else
                {
                    color = s_RtpIncoming;
                }
            }
            else if (Index == 1)
            {
                if (bIncoming == false)
                {
                    color = Color.FromArgb(s_RtpOutgoing.A, s_RtpOutgoing.R - 10, s_RtpOutgoing.G - 10, s_RtpOutgoing.B - 10);
                }
                else
                {
                    color = s_RtpOutgoing;
                }
            }
            else if (Index < s_FixedBackColors.Length - 2)
            {
                // Palette entries are taken at Index minus two, as in the SIP methods. Math.Max
                // keeps each darkened channel at 0 or above, so a channel of 5 becomes 0.
                Color baseColor = s_FixedBackColors[Index - 2];
                if (bIncoming == false)
                {
                    color = Color.FromArgb(baseColor.A, Math.Max(0, baseColor.R - 10), Math.Max(0, baseColor.G - 10), Math.Max(0, baseColor.B - 10));
                }
                else
                {
                    color = baseColor;
                }
            }
            else
            {
                color = Color.White;
            }

            return color;
        }

        /// <summary>
        /// Works as an extension on the caller's list of colours already in use. It returns white
        /// first, then the first palette entry not in the list, then white again once every entry
        /// is taken. Example: Used = {White, MistyRose} returns LemonChiffon. Contains relies on
        /// Color equality, which treats a named colour and an ARGB-built colour of the same value
        /// as different.
        /// </summary>
        public static Color BackColorStream(this List<Color> Used)
        {
            Color color;

            if (Used.Contains(Color.White) == false)
            {
                color = Color.White;
            }
            else
            {
                int nIndex = 0;
                while (nIndex < s_FixedBackColors.Length)
                {
                    if (Used.Contains(s_FixedBackColors[nIndex]) == false)
                    {
                        break;
                    }
                    nIndex++;
                }
                color = (nIndex < s_FixedBackColors.Length) ? s_FixedBackColors[nIndex] : Color.White;
            }

            return color;
        }
    }
}
