/*
 * Maps one row of TBL_EMPRESAS_FILIAIS_SERIE_NOTAS to an object through LinqToDB attributes. It
 * adds the audit columns inherited from TabelaBase and holds data only, with no behavior of its
 * own.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
    [LinqToDB.Mapping.Table(Name = "TBL_EMPRESAS_FILIAIS_SERIE_NOTAS")]
    public class SerieNota : TabelaBase
    {
        /// <summary>
        /// Codigo (CD_SERIE) is the only primary-key column, so entity-based updates and deletes
        /// locate the row by this value alone. CodigoEmpresa and CodigoFilial are ordinary columns,
        /// not part of the key.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_SERIE", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_ESPECIE_NF")]
        public string Especie { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_SERIE_DANFE")]
        public string NumeroSerie { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_SINTEGRA")]
        public int CodigoSintegra { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_ULTIMA_NOTA")]
        public int NumeroUltimaNota { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_SERIE")]
        public string Serie { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_NOME_NOTA_VENDAS")]
        public string DescricaoNomeNotaVendas { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_LOTE_NFSE")]
        public int NumeroLoteNfse { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_SPED")]
        public string DescricaoSped { get; set; }
        /// <summary>
        /// Ativo maps X_ATIVO as a non-nullable bool, so a newly created object starts as false
        /// until it is set.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_OBSERVACAO_NFSE")]
        public int NumeroConfiguracaoObservacaoNfse { get; set; }
    }
}
