/*
 * Represents an installed Metro package, parsed from its registry key name when FullName is set.
 * That setter derives the display caption, the short app name and its spaced-out form. It then
 * builds the upper-case search text, with word starts after each dot. Identifier is set separately
 * by MetroPackageManager.
 */
using System;
using Microsoft.Win32;

namespace MetroProvider
{
    public class MetroApp : QueryObject
    {
        private string m_appName;
        private string m_spacedOutName;
        private string m_identifier;

        /// <summary>
        /// QueryByString tries query words only at these positions: 0, just after each '.', and a
        /// trailing 0. So "MAIL" matches "VENDOR.MAILAPP_1.0" at position 7.
        /// </summary>
        public void SetSearchIdentifier()
        {
            m_searchIdentifier = m_fullName.ToUpper();
            m_spacePositions = SearchHelper.FindCharacterPositions(m_fullName, '.');
        }
        public string Identifier
        {
            get { return m_identifier; }
            set { m_identifier = value; }
        }
        public string SpacedOutName
        {
            get { return m_spacedOutName; }
            set { m_spacedOutName = value; }
        }
        public string ShortName
        {
            get { return m_appName; }
            set { m_appName = value; }
        }
        public override string FullName
        {
            get { return m_fullName; }
            set
            {
                m_fullName = value;
                // For example, "Vendor.MailApp_1.0_x64" gives the caption "Vendor MailApp", the
                // ShortName "MailApp" and the SpacedOutName "Mail App". With no '_', the caption
                // is the whole name, and ShortName and SpacedOutName keep their earlier values,
                // which are null on a new object.
                int pos = value.IndexOf('_');
                if (pos == -1)
                {
                    m_caption = value;
                }
                else
                {
                    m_caption = value.Substring(0, pos);
                    m_appName = m_caption;

                    if (m_caption.IndexOf('.') > -1)
                    {
                        // Only the second dot-separated part is used, so "A.B.C_x" gives the
                        // ShortName "B".
                        m_appName = m_caption.Split('.')[1];
                        m_spacedOutName = SearchHelper.SpaceOutMetroName(m_appName);
                        m_caption = m_caption.Replace(".", " ");
                    }
                }
                SetSearchIdentifier();
            }
        }

    }
}
