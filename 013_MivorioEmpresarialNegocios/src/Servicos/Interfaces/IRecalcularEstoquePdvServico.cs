using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque.Enumeradores;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="RecalcularEstoquePdvServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IRecalcularEstoquePdvServico : IAutoInjecao
    {
        ServicoResposta Recalcular(int codigoLancamento);
    }
}
