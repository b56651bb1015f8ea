/*
 * Maps rows of TBL_CONTABIL_TABELA_CONTABIL to TabelaContabilDuplicar through LINQ to SQL
 * attributes, with one auto-property per column and no logic. Its key is generated by the
 * database.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.TabelaContabil">tabelaContabil</see>.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_CONTABIL_TABELA_CONTABIL")]
    public sealed class TabelaContabilDuplicar
    {

        /// <summary>
        /// Because the key is database-generated, LINQ to SQL leaves it out of the INSERT. Any
        /// value an object carries is ignored and, after SubmitChanges, replaced by the value the
        /// database assigned, so a copy of a loaded row inserts as a new row with a new key.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_TABELA_CONTABIL", IsPrimaryKey = true, IsDbGenerated = true)]
        public int cdTabelaContabil { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_TABELA_CONTABIL")]
        public string dsTabelaContabil { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_MULTIPLA_CONTABILIZACAO")]
        public bool xMultiplaContabilizacao { get; set; }

        /// <summary>
        /// The flag and the method number are independent here: nothing ties a given number to
        /// xMultiplaContabilizacao being true.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_METODO_USO_MULTIPLA_CONTABILIZACAO")]
        public int nrMetodoUsoMultiplaContabilizacao { get; set; }

        /// <summary>
        /// A nullable company code, so a NULL in this column loads as null instead of failing the
        /// row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CONTABILIZAR_APENAS_BAIXA")]
        public bool xContabilizarApenasBaixa { get; set; }

    }
}
