/*
 * Gives automatic grouped billing access to invoice lookups and updates by delegating to
 * FaturamentoServicoBusca. The constructor builds this service and BuscarServerAppServico over one
 * shared database context. The two invoice list queries first read the series code from the server
 * app configuration, while most other methods pass their argument straight through. Marking an
 * invoice as billed reloads it, changes its status and saves it.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.ServerApp;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;


namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class FaturamentoAgrupadoAutomaticoServico
    {

        private readonly FaturamentoServicoBusca _faturamentoServicoBusca;
        private readonly BuscarServerAppServico _buscarServerAppServico;

        public FaturamentoAgrupadoAutomaticoServico(BancoContextoBase contexto)
        {
            FaturamentoServicoBusca faturamentoServicoBusca = new FaturamentoServicoBusca(contexto);
            BuscarServerAppServico buscarServerAppServico = new BuscarServerAppServico(contexto);

            this._faturamentoServicoBusca = faturamentoServicoBusca;
            this._buscarServerAppServico = buscarServerAppServico;
        }

        public List<NotaFiscal> ObterNotasFiscais()
        {
            // The series code is read from the configuration on each call, and GetValueOrDefault
            // turns a null CodigoSerie into 0, which is then passed as the series.
            return this._faturamentoServicoBusca.ObterNotasDoDia(this._buscarServerAppServico.ObterConfiguracaoServerApp().CodigoSerie.GetValueOrDefault());
        }

        public List<NotaFiscal> ObterNotasFiscaisFaturar()
        {
            return this._faturamentoServicoBusca.ObterNotasDoDiaFaturar(this._buscarServerAppServico.ObterConfiguracaoServerApp().CodigoSerie.GetValueOrDefault());
        }

        public void GeraMensagens(int codigoLancamento)
        {
            this._faturamentoServicoBusca.GerarMesagens(codigoLancamento);
        }
        public LancamentosSerie VerificaNotaFaturada(NotaFiscal notaFiscal)
        {
            return this._faturamentoServicoBusca.VerificarNotaFaturada(notaFiscal);
        }

        public List<DadosNotasFaturamentoItens> ObterNotasFaturamentoItens(int codigoLancamento)
        {
            return _faturamentoServicoBusca.ObterNotasFaturamentoItens(codigoLancamento);
        }

        public NotaFiscal AtualizarStatusNotaFiscal(NotaFiscal notaFiscal)
        {
            // Only Codigo of the argument is used, because the invoice is reloaded from the
            // database. Any unsaved changes on the passed object are dropped, and the reloaded
            // instance is what gets updated and returned.
            notaFiscal = this._faturamentoServicoBusca.ObterNotaFiscal(notaFiscal.Codigo);
            notaFiscal.Status = Utilitarios.Enums.Faturamento.EStatusLancamento.Faturada;
            // The status change is persisted only here, after being set on the reloaded object.
            this._faturamentoServicoBusca.AtualizarNotaFiscal(notaFiscal);
            return notaFiscal;
        }
    }
}
