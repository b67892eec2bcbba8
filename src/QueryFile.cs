using System;

namespace MetroProvider
{
    /// <summary>
    /// An icon file found on disk; setting FullName also fills in its search data.
    /// </summary>
    public class QueryFile : QueryObject
    {
        private string m_path;
        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }
        public override string FullName
        {
            get
            {
                return base.FullName;
            }
            set
            {
                base.FullName = value;
                m_searchIdentifier = value.ToUpper();
                // Word starts are taken at spaces, so "Mail Client" gives [0, 5, 0] and a query
                // word can match at 0 or 5.
                m_spacePositions = SearchHelper.FindCharacterPositions(value, ' ');
            }
        }
    }
}
