/*
 * Saves one outgoing-note item for a ticket, using the branch given at construction. The
 * repository builds the item from the arguments, and OutrasNotasRepositorio then writes it.
 */
using Mivorio.Empresarial.Negocios.Cereais.Contratos;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;

namespace Mivorio.Empresarial.Negocios.Cereais
{
    public class PesagemServico
    {
        private readonly int _codigoFilial;
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;
        private readonly PesagemRepositorio _pesagemRepositorio;
        /// <summary>
        /// Both repositories are created with their parameterless constructors, so they do not
        /// share a repository base passed in by the caller.
        /// </summary>
        public PesagemServico(int codigoFilial)
        {
            _codigoFilial = codigoFilial;
            _outrasNotasRepositorio = new OutrasNotasRepositorio();
            _pesagemRepositorio = new PesagemRepositorio();
        }
        public void GravarItemNota(int codigoNota, int codigoUsuario, string informacaoAdicional, int unidadeConversao, int codigoTicket, decimal valorSenar, decimal aliquotaSenar, string cdCstIbsCbs, string cdClassificacaoTribIbsCbs)
        {
            // The item is built by RetornarItemOutrasNotas with the stored branch code inserted
            // after the note code, and the key returned by GravarItemNota is discarded.
            _outrasNotasRepositorio.GravarItemNota(_pesagemRepositorio.RetornarItemOutrasNotas(codigoNota, _codigoFilial, codigoUsuario, informacaoAdicional, unidadeConversao, codigoTicket, valorSenar, aliquotaSenar,cdCstIbsCbs,cdClassificacaoTribIbsCbs));
        }
    }
}
