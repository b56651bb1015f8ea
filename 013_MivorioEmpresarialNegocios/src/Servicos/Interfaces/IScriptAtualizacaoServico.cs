/*
 * Stores and lists update scripts as ScriptAtualizacaoDto: saving returns an int code, listing
 * filters by version text and an optional executed flag, and re-running takes new content and the
 * correcting user's code.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.Negocios.Dtos;
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="ScriptAtualizacaoServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IScriptAtualizacaoServico : IAutoInjecao
    {
        ServicoResposta<int> Gravar(ScriptAtualizacaoDto dto);

        /// <summary>
        /// The nullable bool lets filtroExecutado be null.
        /// </summary>
        ServicoResposta<List<ScriptAtualizacaoDto>> Listar(string filtroVersao, bool? filtroExecutado);

        ServicoResposta<ScriptAtualizacaoDto> Obter(int codigo);

        ServicoResposta<int> Reexecutar(int codigo, string novoConteudo, int codigoUsuarioCorrecao);
    }
}
