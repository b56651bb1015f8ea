/*
 * Maps TBL_OBRA_ENDERECO to a linq2db entity in which each row is one address tied to an item and
 * an obra. The city is stored as a code, and the Cidade association resolves that code to a
 * related entity.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_OBRA_ENDERECO")]
    public class EnderecoObra : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert drops CD_ID from the INSERT, so the database supplies its value; it is
        /// still the key that updates and deletes match on.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_OBRA")]
        public int CodigoObra { get; set; }

        [Column(Name = "CD_CIDADE")]
        public int CodigoCidade { get; set; }

        [Column(Name = "DS_BAIRRO")]
        public string Bairro { get; set; }

        [Column(Name = "NR_TIPO_BAIRRO")]
        public int TipoBairro { get; set; }

        [Column(Name = "DS_LOGRADOURO")]
        public string Logradouro { get; set; }

        [Column(Name = "NR_TIPO_LOGRADOURO")]
        public int TipoLogradouro { get; set; }

        [Column(Name = "DS_LETRA")]
        public string Letra { get; set; }

        /// <summary>
        /// Cep and CaixaPostal are strings, so leading zeros survive a round trip, which the
        /// integer Numero could not keep.
        /// </summary>
        [Column(Name = "NR_CEP")]
        public string Cep { get; set; }

        [Column(Name = "NR_CAIXAPOSTAL")]
        public string CaixaPostal { get; set; }

        [Column(Name = "NR_NUMERO")]
        public int Numero { get; set; }

        [Column(Name = "DS_COMPLEMENTO")]
        public string Complemento { get; set; }

        [Column(Name = "DS_UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Joins this row's CodigoCidade to the Codigo member of Cidade. linq2db fills this
        /// property only when a query loads the association, for example with LoadWith, and
        /// otherwise leaves it null.
        /// </summary>
        [Association(ThisKey = "CodigoCidade", OtherKey = "Codigo")]
        public Cidade Cidade { get; set; }
    }
}
