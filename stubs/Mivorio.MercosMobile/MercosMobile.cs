// Stands in for the maker's Mercos Mobile library (Mivorio.MercosMobile), which exchanges products, stock,
// finance, customers, promotions, invoices and orders with Mercos's servers: no file of this repository holds
// it and those servers can't be had here, so each job reaches no server and writes so to the trace
// (System.Diagnostics.Trace) instead.
using System;
using System.Diagnostics;
using Mivorio.Empresarial.BD;
using Mivorio.MercosMobile.Enumeradores;

namespace Mivorio.MercosMobile
{
    public class MercosMobile
    {
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;

        public MercosMobile(int codigoEmpresa, int codigoFilial, DateTime dataInicialSistema, DateTime dataFinalSistema, int codigoUsuario,
            string aplicacaoToken, string empresaToken, BancoContexto contexto, bool enviaBloqueio)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        public void ExecutarIntegracao(EnumTipoIntegracao tipoIntegracao)
        {
            Trace.WriteLine($"{tipoIntegracao} (empresa {_codigoEmpresa}, filial {_codigoFilial}): Mercos Mobile não está disponível aqui, nenhum servidor foi chamado.", "Mivorio.MercosMobile");
        }
    }
}

namespace Mivorio.MercosMobile.Enumeradores
{
    public enum EnumTipoIntegracao
    {
        ProdutoExportacao,
        EstoqueExportacao,
        FinanceiroExportacao,
        ClienteExportacao,
        ClienteImportacao,
        Promocao,
        NotaFiscal,
        PedidoExportacao
    }
}
