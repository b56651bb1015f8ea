namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Groups four status strings for a DUIMP query; values are kept as given, with no validation
    /// or fixed set.
    /// </summary>
    public class SituacaoDuimpConsultaCover
    {
        public string SituacaoDuimp { get; set; }
        public string SituacaoAnaliseRetificacao { get; set; }
        public string SituacaoLicenciamento { get; set; }
        public string ControleCarga { get; set; }
    }
}
