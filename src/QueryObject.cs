/*
 * Base type for anything the search can match. It holds a caption, a full name, and the upper-case
 * search text and word-start offsets that SearchHelper.QueryByString reads. Subclasses fill the
 * search fields when FullName is set.
 */
using System.Collections.Generic;

namespace MetroProvider
{
    public class QueryObject
    {
        protected string m_searchIdentifier;

        /// <summary>
        /// These are offsets into SearchIdentifier where a query word may begin.
        /// </summary>
        protected List<int> m_spacePositions;

        protected string m_caption;
        protected string m_fullName;

        public List<int> SpacePositions
        {
            get { return m_spacePositions; }
            set { m_spacePositions = value; }
        }
        public string SearchIdentifier
        {
            get { return m_searchIdentifier; }
            set { m_searchIdentifier = value; }
        }
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }
        public virtual string FullName
        {
            get { return m_fullName; }
            set { m_fullName = value; }
        }
    }
}
