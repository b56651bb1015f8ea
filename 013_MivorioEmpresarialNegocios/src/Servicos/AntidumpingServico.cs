/*
 * Adds the antidumping values of an import declaration's additions to an "outras notas" entry and
 * its items. CalcularOutrasNotas validates the DTO, loads the additions, then loads the entry and
 * its items. Errors gather through the base class's AdicionarErro, and each stage runs only while
 * AnyErros is false, so the first failing check stops the work. When everything passes, the header
 * gets the sum of all additions and each item gets its matching addition, each saved through its
 * repository. Response returns the collected result either way.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class AntidumpingServico : AbstractServico, IAntidumpingServico, IAutoInjecao
    {
        private readonly IOutrasNotasEmitidasRepositorio _outrasNotasEmitidasRepositorio;
        private readonly IOutrasNotasEmitidasItensRepositorio _outrasNotasEmitidasItensRepositorio;
        private readonly IDeclaracaoImportacaoAdicoesRepositorio _declaracaoImportacaoAdicoesRepositorio;

        public AntidumpingServico(
            BancoContexto contexto,
            IMapper mapper,
            IOutrasNotasEmitidasRepositorio outrasNotasEmitidasRepositorio,
            IOutrasNotasEmitidasItensRepositorio outrasNotasEmitidasItensRepositorio,
            IDeclaracaoImportacaoAdicoesRepositorio declaracaoImportacaoAdicoesRepositorio)
            : base(contexto, mapper)
        {
            _outrasNotasEmitidasRepositorio = outrasNotasEmitidasRepositorio;
            _outrasNotasEmitidasItensRepositorio = outrasNotasEmitidasItensRepositorio;
            _declaracaoImportacaoAdicoesRepositorio = declaracaoImportacaoAdicoesRepositorio;
        }

        public ServicoResposta CalcularOutrasNotas(CalcularAntidumpingOutrasNotasEnvioDto dto)
        {
            if (!this.IsDtoValido<CalcularAntidumpingOutrasNotasEnvioDto, Dtos.Validators.CalcularAntidumpingOutrasNotasEnvioDtoValidator>(dto))
            {
                return this.Response();
            }

            // An empty or null list is not an error yet; ValidarAdicoesDeclaracaoImportacao
            // records it next, and the calculation is then skipped.
            var listaAdicoesDeclaracaoImportacao = this.ObterAdicoesPorCodigoDeclaracao(dto.CodigoDeclaracaoImportacao);

            this.ValidarAdicoesDeclaracaoImportacao(dto.CodigoDeclaracaoImportacao, listaAdicoesDeclaracaoImportacao);

            if (!this.AnyErros())
            {
                this.CalcularValoresOutrasNotasEmitidas(dto, listaAdicoesDeclaracaoImportacao);
            }

            return this.Response();
        }

        private void CalcularValoresOutrasNotasEmitidas(CalcularAntidumpingOutrasNotasEnvioDto dto, List<DeclaracaoImportacaoAdicoes> listaAdicoesDeclaracaoImportacao)
        {
            var outrasNotas = this.ObterOutrasNotasPorCodigo(dto);

            // A missing entry passes code 0, which makes ObterItensPorCodigoOutrasNotas return an
            // empty list without a query; ValidarOutrasNotas then reports the missing entry.
            var listaItensOutrasNotas = this.ObterItensPorCodigoOutrasNotas(outrasNotas?.Codigo ?? 0);

            this.ValidarOutrasNotas(dto, outrasNotas, listaItensOutrasNotas, listaAdicoesDeclaracaoImportacao);

            if (this.AnyErros())
            {
                return;
            }

            // The header is saved before the items, each with its own InserirAtualizar call.
            // Values are added with +=, so each successful call adds the amounts again on top of
            // what is stored.
            this.CalcularValorOutrasNotas(outrasNotas, listaAdicoesDeclaracaoImportacao);
            this.CalcularValoresItensOutrasNotas(listaItensOutrasNotas, listaAdicoesDeclaracaoImportacao);
        }

        private void CalcularValorOutrasNotas(OutrasNotasEmitidas outrasNotas, List<DeclaracaoImportacaoAdicoes> listaAdicoesDeclaracaoImportacao)
        {
            // Sums every addition, not only those matched to items; e.g. additions of 30 and 20
            // raise ValorOutras by 50.
            var valorAntidumpingAdicao = listaAdicoesDeclaracaoImportacao.Sum(x => x.ValorAntidumping);

            outrasNotas.ValorOutras += valorAntidumpingAdicao;

            _outrasNotasEmitidasRepositorio.InserirAtualizar(outrasNotas);
        }

        private void CalcularValoresItensOutrasNotas(List<OutrasNotasItens> listaItensOutrasNotas, List<DeclaracaoImportacaoAdicoes> listaAdicoesDeclaracaoImportacao)
        {
            listaItensOutrasNotas.ForEach(item =>
            {
                // Items are matched where CodigoItem equals the addition number. An item with no
                // match adds zero but is still saved, and a duplicated addition number uses the
                // first one.
                var adicao = listaAdicoesDeclaracaoImportacao.FirstOrDefault(x => x.NumeroAdicao == item.CodigoItem);

                var valorAntidumping = adicao?.ValorAntidumping ?? decimal.Zero;

                item.ValorOutras += valorAntidumping;

                _outrasNotasEmitidasItensRepositorio.InserirAtualizar(item);
            });
        }

        private void ValidarAdicoesDeclaracaoImportacao(int codigoDeclaracaoImportacao, List<DeclaracaoImportacaoAdicoes> listaAdicoesDeclaracaoImportacao)
        {
            if ((listaAdicoesDeclaracaoImportacao?.Count ?? 0) <= 0)
            {
                AdicionarErro($"Não há adições para o código '{codigoDeclaracaoImportacao}' da declaração de importação!");
            }
        }

        /// <summary>
        /// Checks run in order, each only while no error exists: missing entry, then no items, then
        /// a non-positive antidumping total. At most one of these messages is added per call.
        /// </summary>
        private void ValidarOutrasNotas(CalcularAntidumpingOutrasNotasEnvioDto dto, OutrasNotasEmitidas outrasNotas, List<OutrasNotasItens> listaItensOutrasNotas, List<DeclaracaoImportacaoAdicoes> listaAdicoesDeclaracaoImportacao)
        {
            if (outrasNotas == null)
            {
                AdicionarErro($"Não foi encontrado o lançamento '{dto.CodigoOutrasNotas}' de outras notas!");
            }

            // Itens
            if (!this.AnyErros())
            {
                if ((listaItensOutrasNotas?.Count ?? 0) <= 0)
                {
                    AdicionarErro($"Não há itens para o código '{dto.CodigoOutrasNotas}' de outras notas!");
                }
            }

            // Somatória
            if (!this.AnyErros())
            {
                var valorAntidumpingAdicao = listaAdicoesDeclaracaoImportacao.Sum(x => x.ValorAntidumping);

                // The sum is tested, not each value: additions of 10 and -10 total 0 and fail,
                // while 10 and -5 pass with 5.
                if (valorAntidumpingAdicao <= decimal.Zero)
                {
                    AdicionarErro("Não há valores Antidumping a serem somados!");
                }
            }
        }

        private List<DeclaracaoImportacaoAdicoes> ObterAdicoesPorCodigoDeclaracao(int codigoDeclaracaoImportacao)
        {
            return _declaracaoImportacaoAdicoesRepositorio.ObterAdicoesPorCodigoDeclaracao(codigoDeclaracaoImportacao);
        }

        private OutrasNotasEmitidas ObterOutrasNotasPorCodigo(CalcularAntidumpingOutrasNotasEnvioDto dto)
        {
            return _outrasNotasEmitidasRepositorio.ObterPorCodigo(dto.CodigoOutrasNotas, dto.CodigoEmpresa, dto.CodigoFilial);
        }

        private List<OutrasNotasItens> ObterItensPorCodigoOutrasNotas(int codigoOutrasNotas)
        {
            // Zero or negative codes, as produced when the entry was not found, skip the
            // repository.
            if (codigoOutrasNotas <= 0)
            {
                return new List<OutrasNotasItens>();
            }

            return _outrasNotasEmitidasItensRepositorio.ObterItensPorCodigoNota(codigoOutrasNotas);
        }
    }
}
