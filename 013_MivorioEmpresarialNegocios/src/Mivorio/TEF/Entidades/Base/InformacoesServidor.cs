using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.TEF.Entidades.Base
{
    /// <summary>
    /// Where the card-transaction server is and which store/terminal this station is, as read from
    /// config_tef_dedicado.ini.
    /// </summary>
    public class InformacoesServidor
    {
        public string Endereco { get; set; }
        public string CodigoLoja { get; set; }
        public string CodigoTerminal { get; set; }
        public TipoTef TipoTef { get; set; }
    }
}
