/*
 * Tests Importar on registry pages, using one in-memory object for all three repositories. Its
 * lookups filter plain lists, and InserirAtualizar records every object saved. The first test has
 * a stored entity whose unformatted CNPJ matches the page, and expects that same instance to be
 * saved with the page's fields. The second test sends a CPF and expects an error with nothing
 * saved. Pagina wraps the fields as JSON that is itself serialized again as a JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Faturamento.Enums;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Newtonsoft.Json;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The import of a company's public registry page (Receita Federal) into the company record.
    /// The repositories are kept in memory: the CNAE lookup is written in T-SQL alone.
    /// </summary>
    public class ImportarDadosPublicosPessoaJuridicaTestes
    {
        /// <summary>
        /// Members the service is not expected to call throw NotSupportedException, so any such
        /// call fails the test.
        /// </summary>
        private class Repositorios : ICidadeRepositorio, INovoEntidadeRepositorio, IAtividadeFederalRepositorio
        {
            public readonly List<Cidade> Cidades = new List<Cidade>();
            public readonly List<Entidade> Entidades = new List<Entidade>();
            public readonly List<AtividadeFederal> Atividades = new List<AtividadeFederal>();
            public readonly List<object> Gravados = new List<object>();

            /// <summary>
            /// Names match exactly, so the city code asserted below is found only if the service
            /// searches with the unaccented name this list holds.
            /// </summary>
            public Cidade ObterPorNomeUf(string nomeCidade, string uf) => Cidades.FirstOrDefault(x => x.Nome == nomeCidade && x.Uf == uf);
            public List<Entidade> ObterRegistrosPorCpfCnpjSemFormatacao(string cpfCnpj) => Entidades.Where(x => x.NumeroCPFCNPJSemFormatacao == cpfCnpj).ToList();
            public AtividadeFederal ObterPorNumeroCnae(string numeroCnae) => Atividades.FirstOrDefault(x => x.NumeroCnae == numeroCnae);
            public AtividadeFederal ObterPorId(int codigo) => throw new NotSupportedException();
            /// <summary>
            /// Records each saved object and returns 1 as its id.
            /// </summary>
            public long InserirAtualizar<Y>(Y entidade) where Y : class { Gravados.Add(entidade); return 1; }
            public void Inserir<Y>(Y entidade) where Y : class => throw new NotSupportedException();
            public long InserirERetornarId<Y>(Y entidade) where Y : class => throw new NotSupportedException();
            public void Deletar<Y>(Y entidade) where Y : class => throw new NotSupportedException();
        }

        private static ImportarDadosPublicosPessoaJuridicaServico Servico(Repositorios repositorios)
            => new ImportarDadosPublicosPessoaJuridicaServico(null, null, repositorios, repositorios, repositorios);

        private static ImportarDadosPublicosPessoaJuridicaEnvioDto Pagina(Dictionary<string, string> campos) => new ImportarDadosPublicosPessoaJuridicaEnvioDto
        {
            TipoImportacao = EReceitaGovImportacaoCnpj.Federal,
            JsonDadosImportacao = JsonConvert.SerializeObject(JsonConvert.SerializeObject(campos))
        };

        [Fact]
        public void ImportacaoFederalAtualizaACadastroExistenteComOsCamposDaPagina()
        {
            var repositorios = new Repositorios();
            repositorios.Cidades.Add(new Cidade { Codigo = 4205407, Nome = "FLORIANOPOLIS", Uf = "SC" });
            repositorios.Atividades.Add(new AtividadeFederal { Codigo = 9, NumeroCnae = "4711302" });
            // Entity 15's unformatted CNPJ equals the page's number with its punctuation and
            // suffix removed.
            repositorios.Entidades.Add(new Entidade { Codigo = 15, NumeroCPFCNPJ = "11.222.333/0001-81", NumeroCPFCNPJSemFormatacao = "11222333000181", Nome = "ANTIGA" });

            var resposta = Servico(repositorios).Importar(Pagina(new Dictionary<string, string>
            {
                ["NÚMERO DE INSCRIÇÃO"] = "11.222.333/0001-81 MATRIZ",
                ["DATA DE ABERTURA"] = "25/03/2004",
                ["NOME EMPRESARIAL"] = "MERCADO EXEMPLO LTDA",
                ["TÍTULO DO ESTABELECIMENTO (NOME DE FANTASIA)"] = "********",
                ["CÓDIGO E DESCRIÇÃO DA ATIVIDADE ECONÔMICA PRINCIPAL"] = "47.11-3-02 - Comércio varejista de mercadorias em geral",
                ["NÚMERO"] = "S/N",
                ["MUNICÍPIO"] = "FLORIANÓPOLIS",
                ["UF"] = "SC",
                ["SITUAÇÃO CADASTRAL"] = "ATIVA",
            }));

            Assert.True(resposta.IsSucesso, string.Join("; ", resposta.Erros.Select(x => x.MensagemErro)));
            var entidade = Assert.IsType<Entidade>(Assert.Single(repositorios.Gravados));
            Assert.Same(repositorios.Entidades[0], entidade);
            // The " MATRIZ" suffix after the number is not kept.
            Assert.Equal("11.222.333/0001-81", entidade.NumeroCPFCNPJ);
            Assert.Equal("11222333000181", entidade.NumeroCPFCNPJSemFormatacao);
            Assert.Equal("MERCADO EXEMPLO LTDA", entidade.Nome);
            // The asterisks, which mark a blank fantasy name, become an empty string.
            Assert.Equal("", entidade.NomeFantasia);
            // The page's date is read day first.
            Assert.Equal(new DateTime(2004, 3, 25), entidade.DataAbertura);
            // "S/N" gives no number, so the field stays null.
            Assert.Null(entidade.NumeroEndereco);
            Assert.Equal(4205407, entidade.CodigoCidade);
            // "47.11-3-02" with its dots and dashes removed gives "4711302", which matches
            // activity 9.
            Assert.Equal(9, entidade.CodigoAtividadeFederal);
            // "ATIVA" gives Ativo true.
            Assert.True(entidade.Ativo);
        }

        [Fact]
        public void ImportacaoDeUmCpfDevolveOErroENaoGrava()
        {
            var repositorios = new Repositorios();

            var resposta = Servico(repositorios).Importar(Pagina(new Dictionary<string, string>
            {
                ["NÚMERO DE INSCRIÇÃO"] = "529.982.247-25",
                ["NOME EMPRESARIAL"] = "PESSOA FISICA",
            }));

            Assert.False(resposta.IsSucesso);
            Assert.Contains(resposta.Erros, x => x.MensagemErro == "Só é possível importar cadastro de Pessoa Jurídica!");
            // Nothing reached InserirAtualizar.
            Assert.Empty(repositorios.Gravados);
        }
    }
}
