/*
 * Stores, lists and fetches database update scripts, and re-runs a corrected script. Reexecutar
 * first compiles the new SQL without running it, then runs it for real. Only after both succeed
 * does it mark the original as executed and insert a new row. That row holds the corrected text,
 * its MD5 hex hash, the shared execution time and a link back to the original.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class ScriptAtualizacaoServico : AbstractServico, IScriptAtualizacaoServico, IAutoInjecao
    {
        private readonly IScriptAtualizacaoRepositorio _scriptAtualizacaoRepositorio;

        public ScriptAtualizacaoServico(
            BancoContexto contexto,
            IMapper mapper,
            IScriptAtualizacaoRepositorio scriptAtualizacaoRepositorio) : base(contexto, mapper)
        {
            _scriptAtualizacaoRepositorio = scriptAtualizacaoRepositorio;
        }

        public ServicoResposta<int> Gravar(ScriptAtualizacaoDto dto)
        {
            if (!IsDtoValido<ScriptAtualizacaoDto, ScriptAtualizacaoDtoValidator>(dto))
                return Response<int>(0);

            var model = Mapper.Map<ScriptAtualizacao>(dto);

            var resultado = (int)_scriptAtualizacaoRepositorio.InserirAtualizar(model);

            return Response<int>(resultado);
        }

        public ServicoResposta<List<ScriptAtualizacaoDto>> Listar(string filtroVersao, bool? filtroExecutado)
        {
            var lista = _scriptAtualizacaoRepositorio.Listar(filtroVersao, filtroExecutado);
            // The two filters are passed to the repository unchanged, and the matching rows are
            // mapped to DTOs.
            return Response(Mapper.Map<List<ScriptAtualizacaoDto>>(lista));
        }

        public ServicoResposta<ScriptAtualizacaoDto> Obter(int codigo)
        {
            var script = _scriptAtualizacaoRepositorio.Obter(codigo);
            if (script == null)
            {
                AdicionarErro("Script de atualização não encontrado.");
                return Response<ScriptAtualizacaoDto>(null);
            }
            return Response(Mapper.Map<ScriptAtualizacaoDto>(script));
        }

        public ServicoResposta<int> Reexecutar(int codigo, string novoConteudo, int codigoUsuarioCorrecao)
        {
            if (string.IsNullOrWhiteSpace(novoConteudo))
            {
                AdicionarErro("O conteúdo do script deve ser informado!");
                return Response<int>(0);
            }

            var scriptOriginal = _scriptAtualizacaoRepositorio.Obter(codigo);
            if (scriptOriginal == null)
            {
                AdicionarErro("Script de atualização não encontrado.");
                return Response<int>(0);
            }

            // Editing is refused only when the script is flagged executed and also has an
            // execution date. A script flagged executed without a date, or not flagged, may be
            // rerun.
            if (scriptOriginal.Executado)
            {
                if (scriptOriginal.DataExecucao != null)
                {
                    AdicionarErro("Script já foi executado com sucesso. Edição e reexecução não são permitidas.");
                    return Response<int>(0);
                }
            }

            try
            {
                // In SQL Server, SET NOEXEC ON makes statements compile without running, so syntax
                // errors surface here before any statement takes effect. The trailing SET NOEXEC
                // OFF restores normal execution.
                Contexto.ExecutarComando("SET NOEXEC ON;\n" + novoConteudo + "\nSET NOEXEC OFF;");
            }
            catch (Exception ex)
            {
                AdicionarErro("Script inválido: " + ex.Message);
                return Response<int>(0);
            }

            try
            {
                // Second pass: the same text now runs for real. A failure here returns 0 and
                // leaves both script records untouched.
                Contexto.ExecutarComando(novoConteudo);
            }
            catch (Exception ex)
            {
                AdicionarErro("Falha ao executar o script: " + ex.Message);
                return Response(0);
            }

            // One timestamp is shared by the original and the new record, so both show the same
            // execution moment.
            var dataExecucao = DateTime.Now;

            scriptOriginal.Executado = true;
            scriptOriginal.DataExecucao = dataExecucao;
            // The original keeps its own script text; only its executed flag and date change.
            _scriptAtualizacaoRepositorio.InserirAtualizar(scriptOriginal);

            var novoScript = new ScriptAtualizacao
            {
                Versao = scriptOriginal.Versao,
                Script = novoConteudo,
                Hash = CriptografiaServico.GerarHashMD5Hex(novoConteudo),
                Executado = true,
                DataExecucao = dataExecucao,
                MensagemErro = null,
                CodigoScriptOriginal = scriptOriginal.Codigo,
                CodigoUsuarioCorrecao = codigoUsuarioCorrecao
            };

            // The caller receives the new row's code, not the original's.
            var resultado = (int)_scriptAtualizacaoRepositorio.InserirAtualizar(novoScript);
            return Response<int>(resultado);
        }
    }
}
