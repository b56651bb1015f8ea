/*
 * Manages the IBS/CBS tax classification records of a material: reading one by its long id,
 * listing those of a material by its int id, saving, deleting, and importing from a JSON text.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="MaterialClassificacaoTributariaIbsCbsServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IMaterialClassificacaoTributariaIbsCbsServico : IAutoInjecao
    {
        ServicoResposta<MaterialClassificacaoTributariaIbsCbsDto> ObterPorId(long idMaterialClassificacaoTributariaIbsCbs);

        ServicoResposta<List<MaterialClassificacaoTributariaIbsCbsDto>> ObterRegistrosPorIdMaterial(int idMaterial);

        /// <summary>
        /// The saved record's long id comes back inside the response.
        /// </summary>
        ServicoResposta<long> Gravar(MaterialClassificacaoTributariaIbsCbsDto dto);

        ServicoResposta Excluir(long idMaterialClassificacaoTributariaIbsCbs);

        ServicoResposta ImportarDadosApiBigDataNcm(int idMaterial, string jsonDadosApi);

        /// <summary>
        /// Overload of the import above that takes many material ids with a single JSON text.
        /// </summary>
        ServicoResposta ImportarDadosApiBigDataNcm(List<int> listaIdMaterial, string jsonDadosApi);
    }
}
