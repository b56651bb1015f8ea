/*
 * Checks IntegracaoSigaServico.IsIntegracaoConfigurada against three branches held in an in-memory
 * repository. The first has an environment, a user and a password; the second's environment is
 * NaoConfigurado; the third's password is a single space. The service gets only the branch
 * repository and null for every other dependency, so the check must reach nothing beyond
 * ObterPorId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The check the agrochemical prescription screen makes before sending to the state's Siga
    /// API: a branch counts as configured only with an environment and both credentials.
    /// </summary>
    public class IntegracaoSigaServicoTestes
    {
        /// <summary>
        /// Only ObterPorId is backed, by a search of Lista that yields null for an unknown code.
        /// The write members throw, so any write the service attempts fails the test.
        /// </summary>
        private class Filiais : INovoFilialRepositorio
        {
            public readonly List<Filial> Lista = new List<Filial>();
            public Filial ObterPorId(int codigoFilial) => Lista.FirstOrDefault(x => x.Codigo == codigoFilial);
            public void Inserir<Y>(Y entidade) where Y : class => throw new NotSupportedException();
            public long InserirERetornarId<Y>(Y entidade) where Y : class => throw new NotSupportedException();
            public long InserirAtualizar<Y>(Y entidade) where Y : class => throw new NotSupportedException();
            public void Deletar<Y>(Y entidade) where Y : class => throw new NotSupportedException();
        }

        [Fact]
        public void FilialSoEstaConfiguradaComAmbienteUsuarioESenha()
        {
            var filiais = new Filiais();
            filiais.Lista.Add(new Filial { Codigo = 1, TipoAmbienteSiga = EAmbiente.Homologacao, DescricaoUsuarioSiga = "usuario", DescricaoSenhaSiga = "senha" });
            filiais.Lista.Add(new Filial { Codigo = 2, TipoAmbienteSiga = EAmbiente.NaoConfigurado, DescricaoUsuarioSiga = "usuario", DescricaoSenhaSiga = "senha" });
            // A password made of one space must count as missing, so blank credentials are
            // rejected as well as empty ones.
            filiais.Lista.Add(new Filial { Codigo = 3, TipoAmbienteSiga = EAmbiente.Producao, DescricaoUsuarioSiga = "usuario", DescricaoSenhaSiga = " " });
            var servico = new IntegracaoSigaServico(null, filiais, null, null, null, null, null);

            var configurada = servico.IsIntegracaoConfigurada(1);
            var semAmbiente = servico.IsIntegracaoConfigurada(2);
            var semSenha = servico.IsIntegracaoConfigurada(3);

            Assert.True(configurada.IsSucesso && configurada.Dados);
            // A missing environment gives a failed result with one error message, not just a false
            // value. The missing password is checked only through Dados.
            Assert.False(semAmbiente.IsSucesso || semAmbiente.Dados);
            Assert.Equal("A integração com a API Siga v2.0, não está configurada!", Assert.Single(semAmbiente.Erros).MensagemErro);
            Assert.False(semSenha.Dados);
        }
    }
}
