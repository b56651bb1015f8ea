namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// One row of the tax grid (TBL_GRADE_TRIBUTARIA_ITENS) for a product, with the descriptions of
    /// its operation codes (CME) and the state's UF.
    /// </summary>
    public class DadosGradeTributariaItem
    {
        public int CodigoGrade { get; set; }
        public int CodigoEstado { get; set; }
        public int CodigoClassificacaoEntidade { get; set; }
        public string DescricaoUf { get; set; }
        public string Observacoes { get; set; }
        public int CodigoSimplesRemessa { get; set; }
        public string DescricaoSimplesRemessa { get; set; }
        public int? CodigoCmeSaida { get; set; }
        public string DescricaoCmeSaida { get; set; }
        public int? CodigoCmeEntrada { get; set; }
        public string DescricaoCmeEntrada { get; set; }
        public decimal AliquotaIcms { get; set; }
        public decimal AliquotaIcmsSubstituto { get; set; }
        public decimal AliquotaIcmsMargemLucro { get; set; }
        public decimal PercentualReducaoIcms { get; set; }
        public decimal PercentualReducaoIcmsSt { get; set; }
        public decimal MargemSituacaoTributaria { get; set; }
        public decimal MargemSituacaoTributariaAjustavel { get; set; }
        public decimal MargemLucro { get; set; }
        public decimal ValorPauta { get; set; }
        public decimal AliquotaPis { get; set; }
        public decimal AliquotaCofins { get; set; }

        /// <summary>
        /// The column alias of MaterialRepositorio.BuscarGradeTributaria's query for the COFINS rate.
        /// </summary>
        public decimal AliquotaConfins { get => AliquotaCofins; set => AliquotaCofins = value; }
    }
}
