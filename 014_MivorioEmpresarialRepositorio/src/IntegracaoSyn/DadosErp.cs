using System;

namespace Mivorio.IntegracaoSyn.Entidades
{
    /// <summary>
    /// Dados da filial para a integração com o escritório contábil (Syn), lidos por
    /// FilialRepositorio.RetornarDadosErp e entregues aos serviços da integração.
    /// </summary>
    public class DadosErp
    {
        public string CnpjCliente { get; set; }
        public string CnpjEscritorio { get; set; }
        public string Email { get; set; }
        public string Token { get; set; }
        public DateTime? TokenUltimaGeracao { get; set; }
    }
}
