/*
 * Offers a synchronous check of whether a branch has the Siga integration configured, and four
 * asynchronous calls that register or cancel agronomic prescriptions and agrochemical movements.
 * Each async call takes its own request DTO and yields a list of IntegracaoSigaRetornoDto inside a
 * ServicoResposta, wrapped in a Task that callers await.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.ComunicaoRestSharp.Implementacoes;
using Mivorio.Empresarial.ComunicaoRestSharp.Interfaces;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Servico;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="IntegracaoSigaServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IIntegracaoSigaServico : IAutoInjecao
    {
        /// <summary>
        /// Answers per branch code and synchronously, so it can be asked before any of the
        /// Task-returning calls.
        /// </summary>
        ServicoResposta<bool> IsIntegracaoConfigurada(int codigoFilial);

        Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> CadastrarReceituariosAgronomicoApiAsync(CadastrarReceituariosAgronomicoSigaEnvioDto dto);

        Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> CancelarReceituariosAgronomicosApiAsync(CancelarReceituarioAgronomicoSigaEnvioDto dto);

        Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> RegistrarMovimentacoesAgrotoxicoApiAsync(RegistrarMovimentacoesAgrotoxicoSigaEnvioDto dto);

        /// <summary>
        /// Mirrors the registering call above it; both give a list of results rather than one.
        /// </summary>
        Task<ServicoResposta<List<IntegracaoSigaRetornoDto>>> CancelarMovimentacaoAgrotoxicoApiAsync(CancelarMovimentacaoAgrotoxicoSigaEnvioDto dto);
    }
}
