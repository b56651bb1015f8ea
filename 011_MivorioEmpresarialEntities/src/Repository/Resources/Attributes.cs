using System;
using Mivorio.Empresarial.Repository.Resources.Enums;

namespace Mivorio.Empresarial.Repository.Resources.Attributes
{
    /// <summary>
    /// The view or table that a class of rows is read from, and the databases it stands in
    /// (none given means every one).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string Name { get; }
        public RepositoryType[] RepositoryTypes { get; }

        public TableAttribute(string name, RepositoryType[] repositoryTypes = null)
        {
            Name = name;
            RepositoryTypes = repositoryTypes ?? new RepositoryType[0];
        }
    }

    /// <summary>
    /// The column of the view that a property is read from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldAttribute : Attribute
    {
        public string Name { get; }

        public FieldAttribute(string name)
        {
            Name = name;
        }
    }
}

namespace Mivorio.Empresarial.Repository.Resources.Enums
{
    /// <summary>
    /// The databases a TableAttribute can be limited to; the code names none yet.
    /// </summary>
    public enum RepositoryType
    {
    }
}
