/*
 * Maps TBL_ENDERECO_CIDADES rows to Cidade objects through LinqToDB attributes, keyed by
 * CD_CIDADE, and links each city to its Estado through CodigoEstado so queries can join them.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
    using LinqToDB.Mapping;

    [Table(Name = "TBL_ENDERECO_CIDADES")]
    public class Cidade : TabelaBase
    {
        [Column(Name = "CD_CIDADE", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_Uf")]
        public string Uf { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string Nome { get; set; }

        [Column(Name = "DS_CODIGO_TRIBUTACAO_NFSE")]
        public string CodigoTributacaoNacional { get; set; }

        [Column(Name = "CD_RAIS")]
        public int CodigoRais { get; set; }

        [Column(Name = "CD_ESTADO")]
        public int CodigoEstado { get; set; }

         [Column(Name = "AL_ISS")]
        public decimal AliquotaISS { get; set; }

        [Column(Name = "AL_IBS_MUNICIPAL")]
        public decimal AliquotaIbsMunicipal { get; set; }

        [Column(Name = "X_ESTRANGEIRA")]
        public bool Estrangeiro { get; set; }

        /// <summary>
        /// ThisKey and OtherKey name properties, not columns, so CodigoEstado here is matched to
        /// Estado.Codigo and renaming either property breaks the join without a compile error.
        /// </summary>
        [Association(ThisKey = "CodigoEstado", OtherKey = "Codigo")]
        public Estado Estados { get; set; }
    }
}
