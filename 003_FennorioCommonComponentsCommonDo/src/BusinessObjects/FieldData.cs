namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    /// <summary>
    /// The parts of a field tag <!FieldName§{ClassType:PropertyName[:AuthorType]}!>; TableName and
    /// ColumnName name an other-table field (class O).
    /// </summary>
    public class FieldData
    {
        public string FieldName { get; set; }
        public string ClassType { get; set; }
        public string PropertyName { get; set; }
        public string AuthorType { get; set; }
        public string TableName { get; set; }
        public string ColumnName { get; set; }
    }
}
