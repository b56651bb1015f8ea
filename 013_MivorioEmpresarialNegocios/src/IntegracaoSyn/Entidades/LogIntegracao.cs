using System;

namespace Mivorio.Empresarial.IntegracaoSyn.Entidades
{
    /// <summary>
    /// Outcome of one service call, one line of the screen's log grid.
    /// </summary>
    public class LogIntegracao
    {
        public string Descricao { get; set; }
        public DateTime DataEmissao { get; set; }
        public int QuantidadeIntegrada { get; set; }
        public int QuantidadeErros { get; set; }
        /// <summary>The last error returned by Syn, empty when every record went through.</summary>
        public string Mensagem { get; set; }
    }
}
