// The event files open these type-library scopes with using directives but take nothing from them;
// declaring them lets those directives resolve.
namespace __MIDL___MIDL_itf_MOM_0362_0002 { }
namespace __MIDL___MIDL_itf_MOM_0362_0084 { }
namespace __MIDL___MIDL_itf_MOM_0362_0090 { }
namespace __MIDL___MIDL_itf_MOM_0362_0097 { }
namespace __MIDL___MIDL_itf_MOM_0362_0108 { }
