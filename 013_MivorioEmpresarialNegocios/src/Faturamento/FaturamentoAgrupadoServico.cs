/*
 * Copies the raw-material records of an original service-order launch onto a grouped launch. It
 * reads the records that match the original launch and the linked material code. It then re-points
 * each record to the new launch and to the given item, assigns it an item code read from the
 * repository, and writes it back.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Ordem_de_Servico;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class FaturamentoAgrupadoServico
    {
        /// <summary>
        /// The only collaborator. It is built from the injected base repository and used both to
        /// read and to write raw-material records.
        /// </summary>
        private readonly FaturamentoRepositorio _faturamentoRepositorio;

        public FaturamentoAgrupadoServico(IRepositorioBase repositorioBase)
        {
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
        }

        public void IncluirMateriaPrimaOrdemServicoAgrupado(int codigoLancamento, int codigoItem, int CodigoMaterialVinculado, int codigoLancamentoOriginal)
        {
            // When the query returns no records, nothing is written.
            _faturamentoRepositorio.ObterMateriaPrimaOrdemServico(codigoLancamentoOriginal, CodigoMaterialVinculado).ForEach(x => GravarMateriaPrima(x, codigoLancamento, codigoItem));
        }

        private void GravarMateriaPrima(OrdemServicoMateriaPrima materiaPrima, int codigoLancamento, int codigoItem)
        {
            materiaPrima.CodigoOrdem = codigoLancamento;
            // The item code is read once per record, after the previous record has been written.
            // Each record therefore sees the launch's state after the earlier writes.
            materiaPrima.CodigoItem = _faturamentoRepositorio.ObterCodigoUltimoLancamentoMateriaPrima(codigoLancamento);
            materiaPrima.CodigoItemVinculado = codigoItem;

            _faturamentoRepositorio.GravarOrdemServicoMateriaPrima(materiaPrima);
        }


    }
}
