using System.Runtime.CompilerServices;

// As regras de contabilização (Servico.Contabilizacao) são internas; os testes as exercitam.
[assembly: InternalsVisibleTo("Mivorio.Empresarial.Tests")]
