/*
 * Contract for an async almoxarifado generation step that takes recalculation filters and an
 * optional string progress reporter, null by default.
 */
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IEmpresarialRecalculoEstoqueAlmoxarifadoServico : IAutoInjecao
{
    Task<ServicoResposta> GerarAlmoxarifadoAsync(FiltrosRecalcularEstoqueEnvioDto filtros, IProgress<string> progresso = null);
}
