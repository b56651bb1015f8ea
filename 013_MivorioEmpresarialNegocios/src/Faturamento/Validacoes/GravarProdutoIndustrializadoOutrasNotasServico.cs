/*
 * Links another note to a sales note by loading it by its code, storing the sales note code on it
 * and saving the change.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;

namespace Mivorio.Empresarial.Negocios.Faturamento.Validacoes
{
    public class GravarProdutoIndustrializadoOutrasNotasServico
    {
        private readonly IRepositorioBase _respositorioBase;
        private readonly OutrasNotasRepositorio _repositorioOutrasNotas;

        public GravarProdutoIndustrializadoOutrasNotasServico(IRepositorioBase repositorioBase)
        {
            // Writes go through the shared base repository instance; the repository passed in only
            // backs the notes repository used for reading.
            this._respositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
            this._repositorioOutrasNotas = new OutrasNotasRepositorio(repositorioBase);
        }

        public void GravarNumeroNotaProdutoIndustrializado(int codigoNotaVenda, int codigoOutrasNotas)
        {
            var outraNota = _repositorioOutrasNotas.ObterNotas(codigoOutrasNotas);
            // Overwrites any sales note code already stored.
            outraNota.CodigoNotaProdutoIndustrializado = codigoNotaVenda;
            _respositorioBase.Alterar(outraNota, "");
        }
    }
}
