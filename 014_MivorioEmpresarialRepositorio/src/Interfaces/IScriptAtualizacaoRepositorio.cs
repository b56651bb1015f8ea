/*
 * Declares ScriptAtualizacao reads: a list filtered by a version string and an executed flag, and
 * one script by integer code.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IScriptAtualizacaoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        /// <summary>
        /// filtroExecutado is bool?, so null is a third value a caller can pass besides true and
        /// false.
        /// </summary>
        List<ScriptAtualizacao> Listar(string filtroVersao, bool? filtroExecutado);
        ScriptAtualizacao Obter(int codigo);
    }
}
