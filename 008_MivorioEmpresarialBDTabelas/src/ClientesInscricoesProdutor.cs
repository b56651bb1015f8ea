/*
 * Maps the producer registrations held for a client entity, each with its own item code,
 * description and address fields, through LinqToDB column attributes on a TabelaBase subclass.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_CLIENTES_INSCRICOES_PRODUTOR")]
    public class ClientesInscricoesProdutor : TabelaBase
    {
        /// <summary>
        /// The key is excluded from inserts, so the database supplies CD_ID.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "DS_DESCRICAO")]
        public string Descricao { get; set; }

        [Column(Name = "DS_INSCRICAOPRODUTOR")]
        public string DescricaoInscricaoProdutor { get; set; }

        [Column(Name = "CD_CIDADE")]
        public int CodigoCidade { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string DescricaoEndereco { get; set; }

        [Column(Name = "DS_BAIRRO")]
        public string DescricaoBairro { get; set; }

        /// <summary>
        /// An int, so an address number can only be stored as digits, and an unset value is stored
        /// as 0.
        /// </summary>
        [Column(Name = "NR_NUMERO")]
        public int Numero { get; set; }

        [Column(Name = "DS_CEP")]
        public string DescricaoCEP { get; set; }
    }
}
